/*
 * Defines a class whose only member is an empty public constructor.
 */
using Newtonsoft.Json;

public class XMLVariableConverter
{
	public XMLVariableConverter()
	{
	}
}

/*
 * Wraps a dictionary of named call parameters, which is created empty on construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class request
{
	public Dictionary<string, object> call_params;
	public request(){
		call_params = new Dictionary<string, object>();
	}
}

/*
 * Wraps one respons object whose Response dictionary starts empty rather than null; the property
 * can replace the whole object.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalServerResponse
{
    private respons _ServerResponse;

    public FinalServerResponse()
    {
        _ServerResponse = new respons();

        _ServerResponse.Response = new Dictionary<string, string>();
    }

    public respons ServerResponse { get { return _ServerResponse; } set { _ServerResponse = value; } }
}

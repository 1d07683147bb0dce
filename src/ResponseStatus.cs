/*
 * Holds a response status string and an int-keyed info dictionary that starts empty rather than
 * null.
 */
using System;
using System.Collections.Generic;
	
	public class ResponseStatus
	{
		public Dictionary<int, string> info;
		private String Status;
		
		public ResponseStatus ()
		{
			info = new Dictionary<int, string>();
		}
		public String status
		{
			get{return Status;}
			set{Status = value;}
		}
	}

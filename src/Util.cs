using UnityEngine;

public static class Util {

	/// <summary>
	/// Writes one log line: the class, the method and the message.
	/// </summary>
	public static void WriteLog(string _sClass, string _sMethod, string _sMessage){
		Debug.Log(_sClass + "." + _sMethod + ": " + _sMessage);
	}
}

/*
 * Severity levels ranked from Verbose at 0 to Fatal at 4.
 */
using UnityEngine;


[SerializeField]
public enum ELogLevel
{
	Verbose = 0,
	Debug = 1,
	Warning = 2,
	Error = 3,
	Fatal = 4,
}

/*
 * Serializable record of a song's ID, a list of time strings, its pitch and timeToPosvalue.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PellatoSongData
{
	public String songID=String.Empty;
	public List<String> allTimes=new List<string>();
	public float songPitch;
	public float timeToPosvalue;
}

/*
 * Holds one subtitle cue: its id, start and end times as strings, and its text, each behind a
 * plain get and set property.
 */
using UnityEngine;

public class Subtitle {
	private int id;
	private string startTime;
	private string endTime;
	private string subtitleContent;

	public int Id {
		set{id = value;}
		get{return id;}
	}
	
	public string StartTime{
		set{startTime = value;}
		get{return startTime;}
	}
	
	public string EndTime{
		set{endTime = value;}
		get{return endTime;}
	}
	
	public string SubtitleContent{
		set{subtitleContent = value;}
		get{return subtitleContent;}
	}
}

/*
 * Reads a subtitle file into subtitleMap, keyed by start time rounded to whole seconds, and turns
 * millisecond counts into hour, minute and second text; both produce hh:mm:ss strings with
 * two-digit parts below 100 hours.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class SubtitleTool {

	//Map<开始时间,字幕对象>
	public Dictionary<string, Subtitle> subtitleMap = new Dictionary<string, Subtitle>();

	public void load_subtitle(string subtitle_path) {
		string line = null;
		// The pattern is not anchored, so any line containing a timing such as "00:01:02,500 -->
		// 00:01:05,000" counts as a cue header.
		string regular = @"\d\d:\d\d:\d\d,\d\d\d --> \d\d:\d\d:\d\d,\d\d\d";
		StreamReader reader = File.OpenText(subtitle_path);

		while ((line = reader.ReadLine()) != null) {
			if (Regex.IsMatch(line, regular)) {
				Subtitle subtitle = new Subtitle();
				subtitle.StartTime = rounding(line.Substring(0, line.IndexOf(" ")));	//字幕开始时间
				// The end time is cut to its first eight characters, "hh:mm:ss", without rounding.
				subtitle.EndTime = line.Substring(line.LastIndexOf(" ") + 1, 8);		//字幕结束时间
				// Takes the next two lines as the text, whatever they hold; at end of file
				// ReadLine gives null, which concatenates as empty.
				subtitle.SubtitleContent = reader.ReadLine() + "\n" + reader
					.ReadLine();									//字幕内容
				// Cues that round to the same second merge: the earlier text, three spaces, then
				// the later text, stored under the later cue's times.
				if (subtitleMap.ContainsKey(subtitle.StartTime)) {
					Subtitle sub = subtitleMap[subtitle.StartTime];
					subtitleMap.Remove(subtitle.StartTime);
					subtitle.SubtitleContent = sub.SubtitleContent + "   " + subtitle.SubtitleContent;
					subtitleMap.Add(subtitle.StartTime, subtitle);
				}
				else {
					subtitleMap.Add(subtitle.StartTime,subtitle);
				}
			}
		}
		reader.Close();
	}


	//字幕时间处理
	private string rounding(string time) {
		string str = time.Substring(0, time.IndexOf(",")); 
		string hour = str.Substring(0, 2);
		string minute = str.Substring(3, 2);
		string second = str.Substring(6, 2);
		string millisecond = time.Substring(time.IndexOf(",")+1, 3);
		// Milliseconds of 500 or more round up, carrying into minutes and hours: "00:01:59,600"
		// gives "00:02:00", "01:59:59,500" gives "02:00:00", and "00:00:10,499" gives "00:00:10".
		if ((int.Parse(millisecond)) >= 500) {
			if (second.Equals("59")) {	//秒钟是否进位
				if (minute.Equals("59")) {	//分钟是否进位
					hour = (int.Parse(hour) + 1).ToString();
					if (int.Parse(hour) < 10) {
						hour = "0" + hour;
					}
					minute = "00";
					second = "00";
				}
				else {
					minute = (int.Parse(minute)+1).ToString("00");
					second = "00";
				}
			}
			else {
				second = (int.Parse(second) + 1).ToString("00");
				return hour+":"+minute+":"+second;
			}
		}
		return hour + ":" + minute + ":" + second;
	}


	//毫秒数转化为时分秒格式(02:30:30)
	public static string millSecondToHourMinuteSecond(int millSecond) {
		string result = string.Empty;
		int hour = 0;
		int minute = 0;
		int second = 0;
		
		// Whole seconds are split into hours, minutes and seconds, each below 10 padded with a
		// zero: 9,015,000 ms gives 9015 s, then 150 min 15 s, then "02:30:15".
		second = millSecond/1000;
		if (second >= 60) {
			minute = second/60;
			second %= 60;
		}
		if (minute >= 60) {
			hour = minute/60;
			minute %= 60;
		}
		if (hour < 10) {
			if (minute < 10) {
				if (second < 10) {
					result = "0"+hour+":0"+minute+":0"+second;
				}
				else {
					result = "0"+hour+":0"+minute+":"+second;
				}
			}
			else {
				if(second < 10) {
					result = "0"+hour+":"+minute+":0"+second;
				}
				else {
					result = "0"+hour+":"+minute+":"+second;
				}
			}
		}
		else {
			if (minute < 10) {
				if(second < 10){
					result = hour+":0"+minute+":0"+second;
				}
				else {
					result = hour+":0"+minute+":"+second;
				}
			}
			else {
				if(second < 10){
					result = hour+":"+minute+":0"+second;
				}
				else {
					result = hour+":"+minute+":"+second;
				}
			}
		}
		return result;
	}
}

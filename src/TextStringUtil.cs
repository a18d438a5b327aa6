/*
 * Looks up localized strings by key in an Android-style strings XML stored as a Unity text
 * resource named for the system language, which is fetched from Android once and kept in
 * Global.SystemLanguage.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class TextStringUtil {
	
	private const string NULLNAME = "not android res values strings.xml";

	//获取xml资源文件的固定key对应的字符串
	public static string getString(string name){
		try {
			// Asks Android for the language when Global.SystemLanguage is not set yet.
			if (Global.SystemLanguage == null) {
				Global.SystemLanguage = getLanguage();
			}
			// With SystemLanguage "en", for example, the resource is "strings-en"; the first child
			// of resources whose name attribute matches gives the text, and an unmatched key
			// returns NULLNAME.
			string path = "strings-"+Global.SystemLanguage;
			TextAsset ta=(TextAsset)Resources.Load(path, typeof(TextAsset));
			XmlDocument doc = new XmlDocument();
			// A null XmlResolver keeps the parser from resolving external references.
			doc.XmlResolver = null;
			doc.Load(new StringReader(ta.text));
			XmlNodeList nodeChildList = doc.SelectSingleNode("resources").SelectNodes("*");   	
            foreach (XmlElement xe in nodeChildList)
            {
                if (xe.GetAttribute("name").Equals(name))
                {
                    return xe.InnerText;
                }
            }
			return NULLNAME;
		} catch (System.Exception) {
			throw ;
		}
		
	}

	public static string getLanguage() {
		return CallAndroidUtil.Call<string>("com.miritra.rgbvr.UnityCallAndroid", "getLanguage");
	}
}

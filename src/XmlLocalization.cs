/*
 * Loads the Localization text resource on the first lookup only, mapping each text element's id
 * attribute to its inner text, and answers every later id from that map.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Resources/Localization.xml 의 텍스트를 id로 찾는다
/// </summary>
public class XmlLocalization {
	#region Fields
	private static Dictionary<int, string> _texts;
	#endregion

	#region Methods
	public static string GetValue(int id){
		if (_texts == null) {
			_texts = new Dictionary<int, string> ();
			XmlDocument document = new XmlDocument ();
			document.LoadXml (Resources.Load<TextAsset> ("Localization").text);
			foreach (XmlElement text in document.DocumentElement.GetElementsByTagName ("text")) {
				_texts [int.Parse (text.GetAttribute ("id"))] = text.InnerText;
			}
		}
		// An id absent from the resource throws KeyNotFoundException, and a repeated id keeps its
		// last text.
		return _texts [id];
	}
	#endregion
}

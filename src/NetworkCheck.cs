using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

using UnityEngine.SceneManagement;
using VRStandardAssets.Examples;
using UnityEngine.UI;

//------------------------------------------------------------------------------------------
//                                This part is about detecting internet connection.
//------------------------------------------------------------------------------------------

public class NetworkCheck : MonoBehaviour {
	public bool isOnline;

	public Text WarningVideo;
	public scores ScoredataScript;

	public bool refreshScoreWhenEnterStudio;
	public float repeatCheck = 5.0f;

	/// <summary>
	/// Blocks the calling thread until the reply arrives. Returns the first 80 characters of a
	/// successful reply, and an empty string on any exception or other status.
	/// </summary>
	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try
		{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// Status 200 to 298 counts as success. Anything else returns an empty string.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (TextReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						// Read may fill fewer than 80 slots. The unread ones stay '\0' and are
						// still appended, so a success always yields 80 characters.
						reader.Read(cs, 0, cs.Length);
						foreach (char ch in cs)
						{
							html += ch;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;
	}

	void Start()
	{
		// First check after one second, then every repeatCheck seconds. Changing repeatCheck after
		// Start has no effect.
		InvokeRepeating("CheckNow", 1f, repeatCheck);
	}

	async void CheckNow() 
	{
		// The request waits off the main thread, so a slow or missing connection freezes no frame;
		// the rest runs back on the main thread, unless this object is gone by then.
		string htmlText = await Task.Run(() => GetHtmlFromUri("http://google.com"));
		if (this == null) return;
		if (htmlText == string.Empty)
		{
			Debug.Log("Connection Not Found");
			isOnline = false;
			WarningVideo.text = "Datenverbindung erforderlich!";
		}
		else if (htmlText.Contains("schema.org/WebPage"))
		{
			//Its a Website

			Debug.Log("Connection Found");
			// Only a reply with this marker in its first 80 characters counts as online. Any other
			// non-empty reply leaves isOnline and the warning as they were.
			isOnline = true;
			WarningVideo.text = string.Empty;

			// The four resets run once per component lifetime, on the first successful check.
			if (!refreshScoreWhenEnterStudio) {
				//to clear the Score display each time you enter studio, the time is set to 0
				ScoredataScript.SaveTimeToDB(0);
				ScoredataScript.SaveTimeToDB(1);
				ScoredataScript.SaveTimeToDB(2);
				ScoredataScript.SaveTimeToDB(3);

				refreshScoreWhenEnterStudio = true;
				print ("scorerefresh" + refreshScoreWhenEnterStudio);
			}

		}
	}
}

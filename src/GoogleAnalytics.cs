using UnityEngine;
using System;
using System.Collections;

public class GoogleAnalytics : MonoBehaviour
{
    private static GoogleAnalytics instance;
    /// <summary>
    /// Shared by every request. LogEvent clears it before refilling it, because Hashtable.Add
    /// throws on a key that is already present.
    /// </summary>
    private static System.Collections.Hashtable requestParams = new System.Collections.Hashtable();

    /// <summary>
    /// Set only in Initialize. While false, events go to the Unity log instead of the network.
    /// </summary>
    private bool canSubmitData = false;
    private bool initialized = false;
    private string accountid;
    private string domain;
    private string pageName;
    private string versionName;

    public static GoogleAnalytics Instance
    {
        get
        {
            if (instance == null)
            {
				// On first use, creates a host GameObject and keeps it across scene loads, so
				// later calls reuse the same component.
				GameObject go = new GameObject();
                instance = go.AddComponent<GoogleAnalytics>();
				go.name = "GoogleAnalytics";
                DontDestroyOnLoad(go);
            }

            return instance;
        }
    }

    public void Initialize(string accountid, string domain, string pageName, string versionName)
    {
        // Only the first call takes effect; later values are ignored.
        if (!initialized)
        {
            this.domain = domain;
            this.accountid = accountid;
            this.pageName = pageName;
            this.versionName = versionName;

            // Only report real data if connected over a local network and not running inside the unity editor
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && !Application.isEditor)
            {
                canSubmitData = true;
            }

            // Report that we have started up, this also indicates the total number of additional unique users (old and new)
            LogEvent("game", "start", 0);

            initialized = true;
        }
    }

    public bool CanSubmitData()
    {
        return this.canSubmitData;
    }

    public void LogPage(string page)
    {
        // Empty category and action add no event fields, so this sends only a page view. It calls
        // the builder directly, without the canSubmitData check.
        LogEvent(page, string.Empty, string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// The stored page name becomes the page and the version name becomes the category. The given
    /// category becomes the action and the given action becomes the label. If sending is allowed
    /// but the device is off a local network, the event is dropped silently.
    /// </summary>
    public void LogEvent(string category, string action, int value)
    {
        if (canSubmitData)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                LogEvent(pageName, versionName, category, action, value);
            }
        }
        else
        {
            Debug.Log("Offline Analytics: " + "[" + category + "] " + action + " = " + value);
        }
    }

    public void LogEvent(string page, string category, string action, string opt_label, int opt_value)
    {
      if(domain.Length == 0) { return; }

      // Unity's integer Random.Range excludes its maximum, so these give 8-digit and 10-digit
      // values. requestNumber fills both utmn and utmhid.
      long randomNumber = UnityEngine.Random.Range(10000000, 99999999);
      long requestNumber = UnityEngine.Random.Range(1000000000, 2000000000);
      long epochTime = GetEpochTime();
      // Pre-encoded '=' and '|', so the cookie text survives inside a query value.
      string equal = "%3D";
      string pipe = "%7C";
      // A cookie-style value built from the random number, the request number and the current
      // epoch seconds repeated three times.
      string domainHash = randomNumber + "." + requestNumber + "." + epochTime + "." + epochTime + "." + epochTime + ".2" + WWW.EscapeURL(";") + WWW.EscapeURL("+");
      string campaignHash = "utmcsr" + equal + "(direct)" + pipe + "utmccn" + equal + "(direct)" + pipe + "utmcmd" + equal + "(none)" + WWW.EscapeURL(";");
      string zutmb = randomNumber + "." + epochTime + "2.2.2." + campaignHash;

      if(page.Length == 0)
      {
         page = Application.loadedLevelName; //default page name is current scene name
      }
      requestParams.Clear();
      requestParams.Add("utmwv", "4.6.5");
      requestParams.Add("utmn", requestNumber.ToString());
      requestParams.Add("utmhn", WWW.EscapeURL(domain));
      requestParams.Add("utmcs", "ISO-8859-1");
      requestParams.Add("utmsr", Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height.ToString());
      requestParams.Add("utmsc", "24-bit");
      requestParams.Add("utmul", "nl");
      requestParams.Add("utmje", "0");
      requestParams.Add("utmfl", "-");
      requestParams.Add("utmdt", WWW.EscapeURL(page));
      requestParams.Add("utmhid", requestNumber.ToString());
      requestParams.Add("utmr", "-");
      requestParams.Add("utmp", page);
      requestParams.Add("utmac", accountid);
      requestParams.Add("utmcc", "__utma"+equal+domainHash+"__utmz"+equal+zutmb);

      // Event fields are added only when both category and action are non-empty.
      if(category.Length > 0 && action.Length > 0)
      {
         // From GA Campaign guide: ?utme=5(Videos*Play*June2011*Gone%20With%20the%20drink)(100)&utmt=event&

         // Start with category
         string utme = "5("+category;
         
         // Append action
         utme += "*"+action; // Since action is required we can always append it.

         // Append optional labels
         if(opt_label.Length > 0)
         {
            // For example, Videos, Play, June and 100 give 5(Videos*Play*June)(100). With no label
            // the value is not sent, giving 5(Videos*Play).
            utme += "*" + opt_label + ")(" + opt_value.ToString() + ")";
         }
         else
         {
            utme += ")";
         }
         
         // Add param and event declaration
         requestParams.Add("utme", utme);
         requestParams.Add("utmt", "event");
      }

      // Combine all requrest params
      ArrayList combinedParams = new ArrayList();
      // Hashtable key order is unspecified, so the parameters come out in no fixed order.
      foreach(string key in requestParams.Keys)
      {
         combinedParams.Add(key + "=" + requestParams[key]);
      }
      string outputString = "http://www.google-analytics.com/__utm.gif?" + string.Join("&", (string[])combinedParams.ToArray(typeof(string)));
      WWW request = new WWW(outputString);
    }
	
    /// <summary>
    /// Counts whole seconds from 1 January 1970 to the local DateTime.Now, dropping fractions. For
    /// example, a span of 1 day, 2 hours, 3 minutes and 4 seconds gives ((1*24+2)*60+3)*60+4 =
    /// 93784.
    /// </summary>
    static long GetEpochTime()
    {
        DateTime currentDate = DateTime.Now;
        DateTime epochDate = System.Convert.ToDateTime("1/1/1970 0:00:00 AM");
        TimeSpan span = currentDate.Subtract(epochDate);
        long delta = (((span.Days * 24) + span.Hours) * 60 + span.Minutes) * 60 + span.Seconds;
        return delta;
    }
}

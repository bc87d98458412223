/*
 * Holds configuration as static fields with built-in defaults, read through static properties.
 * When the singleton initializes, loadConfFile reads the confFile text asset line by line as
 * key=value pairs. It overwrites the matching statics, and lines it does not recognize are
 * ignored. Some values have only getters and can change only through the file. The settable ones
 * can be changed at runtime, and the URL setters are the only way to change the news, feedback,
 * share and support links.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfControl : MonoSingletonNoCreate<ConfControl>
{
    public TextAsset confFile;
	
	/// <summary>
	/// Fills the statics from the conf file as part of singleton initialization.
	/// </summary>
	public override void InitFromSingleton()
	{
		loadConfFile();
	}

    static string _gatewayURL = string.Empty;
    static string _assetURL = string.Empty;
    static string _versionFolder = string.Empty;
    /// <summary>
    /// Stays "dev" unless the file has an Environment line.
    /// </summary>
    static string _environment = "dev";
	
    static string _appUpdateURL = string.Empty;
    static string _newsURL = "https://www.game-site.example/";
    static string _feedbackURL = "https://www.game-site.example/";
    static string _fbShareScreenshotURL = "https://www.game-site.example/";
    static string _supportURL = "https://www.game-site.example/";
    static string _analyticsURL = "analytics.game-site.example:5055";
    
    /// <summary>
    /// These three stay at their defaults unless the file overrides them, or a setter changes them.
    /// </summary>
    static int _networkIteration = 180;
    static int _diskIteration = 60;
    static int _metricsAnalyticsIteration = 240;
    
    /// <summary>
    /// Stays "0" until the file supplies a Version line.
    /// </summary>
    static string _appVersion = "0";
    static string _newsVersion = "0";

    /// <summary>
    /// Read-only from outside, so only loadConfFile can change these four.
    /// </summary>
    public static string gatewayURL { get { return _gatewayURL; } }
    public static string assetURL { get { return _assetURL; } }
    public static string versionFolder { get { return _versionFolder; } }
    public static string environment { get { return _environment; } }
	
    public static string AppUpdateURL
    {
        get
        {
            return _appUpdateURL;            
        }
        set
        {
            _appUpdateURL = value;
        }
    }
	
    public static string NewsURL
    {
        get
        {
            return _newsURL;
        }
        set
        {
            _newsURL = value;
        }
    }
	
    public static string FeedbackURL
    {
        get
        {
            return _feedbackURL;
        }
        set
        {
            _feedbackURL = value;
        }
    }
	
    public static string FBShareScreenshotURL
    {
        get
        {
            return _fbShareScreenshotURL;
        }
        set
        {
            _fbShareScreenshotURL = value;
        }
    }
	
    public static string SupportURL
    {
        get
        {
            return _supportURL;
        }
        set
        {
            _supportURL = value;
        }
    }	

    public static string AnalyticsURL
    {
        get
        {
            return _analyticsURL;
        }
        set
        {
            _analyticsURL = value;
        }        
    }

    public static int networkIteration
    {
        get
        {
            return _networkIteration;
        }
        set
        {
            _networkIteration = value;
        }
    }
    
    public static int diskIteration
    {
        get
        {
            return _diskIteration;
        }
        set
        {
            _diskIteration = value;
        }
    }
    
    public static int metricsAnalyticsIteration
    {
        get
        {
            return _metricsAnalyticsIteration;
        }
        set
        {
            _metricsAnalyticsIteration = value;
        }
    }

    public static string appVersion { get { return _appVersion; } }
    /// <summary>
    /// No conf key maps to newsVersion, so it changes only through its setter.
    /// </summary>
    public static string newsVersion { get { return _newsVersion; } set { _newsVersion = value; } }

    static Dictionary<string, int> dg;

    public void loadConfFile()
    {        
        // Handles both CRLF and LF line endings. Empty lines are kept, then skipped by the '='
        // test below.
        string[] confFileArr = confFile.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);

        foreach(string confLine in confFileArr)
        {
            if( confLine.Contains("=") )
            {
                // Splits at every '=', so only the text between the first and second '=' becomes
                // the value: "A=b=c" yields "b".
                string[] confLineSplit = confLine.Split('=');
                
                // Keys match exactly and case-sensitively, with no trimming, so "Version = 2"
                // matches nothing. A later line with the same key overwrites an earlier one.
                switch(confLineSplit[0])
                {
                    case "ServerGateway":
                        _gatewayURL = confLineSplit[1];
                        break;
                    case "AssetURL":
                        _assetURL = confLineSplit[1];                        
                        break;
                    case "VersionFolder":
                        _versionFolder = confLineSplit[1];
                        break;
                    case "AnalyticsURL":
                        _analyticsURL = confLineSplit[1];
                        break;
                    case "Environment":
                        _environment = confLineSplit[1];
                        break;
                    case "SaveToNetworkIteration":
                        // int.Parse throws FormatException on a value that is not an integer,
                        // which stops the rest of the file from loading.
                        _networkIteration = int.Parse( confLineSplit[1] );
                        break;
                    case "SaveToDiskIteration":
                        _diskIteration = int.Parse( confLineSplit[1] );
                        break;
                    case "SaveMetricsAnalyticsIteration":
                        _metricsAnalyticsIteration = int.Parse( confLineSplit[1] );
                        break;
                    case "Version":
                        _appVersion = confLineSplit[1];
                        break;
                }
                
            }
        }
        
    }
}

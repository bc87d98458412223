/*
 * Queues batch data in one of two log files on disk and sends it to the server, switching files so
 * that saveToFile writes to the other file while one is being sent. init sets the paths, a
 * has-data flag per file and an optional interval callback to sendBatch. saveToFile appends,
 * optionally transformed by the material renderer, and flags the current file. sendBatch asks the
 * subclass for getDataObject and passes it to the send delegate, and onSendDataResponse clears the
 * flag on a successful reply and may delete the file.
 */
using System.Collections.Generic;
using System.Collections;

public abstract class BatchControlBase
{
    /// <summary>
    /// Seconds between sendBatch calls; -1 until a positive rate is set.
    /// </summary>
    protected int _currentIntervalRate = -1;

    protected delegateNetworkSendData _sendDataCall;
    protected string _batchName;
    protected string _command;

    private bool _useLogA;
    private bool _deleteFileOnServerSuccess;
    
    protected string _saveDirPath;
    protected string _saveFileAFullPath;
    protected string _saveFileBFullPath;
    
    private string _saveFileA;
    private string _saveFileB;
    /// <summary>
    /// Whether each file path has unsent data, keyed by full path; batchHasData throws
    /// KeyNotFoundException for a path never set.
    /// </summary>
    private Dictionary<string, bool> _fileNeedsToSendToDB;
    /// <summary>
    /// Path of the file handed to the server and awaiting a reply; empty when no send is in flight.
    /// </summary>
    protected string _saveFullPathNameBeingSent;
	/// <summary>
	/// When true, data passes through _skCH_renderer on write and read; false unless init turns it
	/// on.
	/// </summary>
	protected bool _useCH;

    protected delegateNetworkData _sendDataResponseCallback;

    protected skCH_MaterialRenderer _skCH_renderer;

    protected bool _initted;
    public string batchName { get { return _batchName;} }

	/// <summary>
	/// The order matters: setupLogFiles needs _saveDirPath, and the renderer has to be fetched
	/// before any write uses it.
	/// </summary>
	public virtual void init( string batchName, string command, delegateNetworkSendData sendDataCall, int repeatTimeSec, 
                              string saveDirPath, string saveFileNameA, string saveFileNameB, bool deleteFileOnServerSuccess, bool forceNoEncryption = false)
    {
        _initted = true;
        _batchName = batchName;
        _command = command;
        _sendDataCall = sendDataCall;
        _deleteFileOnServerSuccess = deleteFileOnServerSuccess;

        _fileNeedsToSendToDB = new Dictionary<string, bool>();

        _saveDirPath = saveDirPath;
        setupLogFiles(saveFileNameA, saveFileNameB);
        // These reset both flags to false after setupLogFiles, so nothing is sent until saveToFile
        // or forceSendData marks a file.
        setBatchHasData(_saveFileAFullPath, false);
        setBatchHasData(_saveFileBFullPath, false);
        _saveFullPathNameBeingSent = string.Empty;
        // With forceNoEncryption, _useCH keeps its prior value; otherwise
        // DebugManager.dontProcessLocalData turns it off.
        if (!forceNoEncryption)
        {
            _useCH = !MonoSingletonNoCreate<DebugManager>.instance.dontProcessLocalData;
        }
        if (_useCH)
        {
            _skCH_renderer = MonoSingletonNoCreate<SaveLoadManager>.instance.getMaterialRenderer();
        }

        _sendDataResponseCallback = new delegateNetworkData(onSendDataResponse);
        
        // With repeatTimeSec of 0 or less no timer is registered; changeMyIntervalRate can add one
        // later.
        if (repeatTimeSec > 0)
        {
            _currentIntervalRate = repeatTimeSec;
            IntervalControl.registerTimeCallBack(sendBatch, repeatTimeSec, false);
        }
    }

    /// <summary>
    /// Ignores non-positive or unchanged rates. It re-registers sendBatch only after init; before
    /// init it just records the rate.
    /// </summary>
    public void changeMyIntervalRate(int newRate = -1)
    {
        if ((newRate > 0) && (newRate != _currentIntervalRate))
        {
            _currentIntervalRate = newRate;
			if (_initted)
			{
                IntervalControl.removeTimeCallBack(sendBatch);
                IntervalControl.registerTimeCallBack(sendBatch, _currentIntervalRate, false);
            }
        }
    }
    public abstract Hashtable getDataObject();

    public virtual void purgeDataObjs()
    {
        if (fileExists(_saveFileAFullPath))
        {
            MonoSingletonNoCreate<SaveLoadManager>.instance.deleteFile(_saveFileAFullPath);
        }

        if (fileExists(_saveFileBFullPath))
        {
            MonoSingletonNoCreate<SaveLoadManager>.instance.deleteFile(_saveFileBFullPath);
        }
    }

    /// <summary>
    /// Switches files first if the current one is being sent, then writes to the current file and
    /// marks it as having data.
    /// </summary>
    protected virtual void saveToFile(string data, bool append)
    {
        switchLogFileIfNeeded();
        writeToDisk(new string[] { data }, append); 
        
        if (!batchHasData(currSaveFileFullPath))
        {
            setBatchHasData(currSaveFileFullPath, true);
        }
    }
    
    protected void writeToDisk(string[] data, bool append)
    {
        if (MonoSingletonNoCreate<DebugManager>.instance.dontSaveOnInterval)
        {
            return;
        }
        
        data = processIfEnabled(data);
        MonoSingletonNoCreate<SaveLoadManager>.instance.saveFile(currSaveFileFullPath, data, append); 
    }

    /// <summary>
    /// _useLogA selects file A, otherwise file B.
    /// </summary>
    protected string currSaveFileFullPath { get { return (_useLogA) ? _saveFileAFullPath : _saveFileBFullPath; } }
    protected bool fileExists(string filePath) { return MonoSingletonNoCreate<SaveLoadManager>.instance.fileExists(filePath); }
    
    protected string[] processIfEnabled(string[] data)
    {
        string[] ret = new string[data.Length];
        for(int i = 0; i < data.Length; i++)
        {
            ret[i] = processIfEnabled(data[i]);
        }
        return ret;
    }
    
    protected string processIfEnabled(string data)
    {
        return _useCH ? _skCH_renderer.Process(data) : data;
    }
    
    /// <summary>
    /// Unlike the other overloads, this one transforms the array in place and returns the same
    /// array.
    /// </summary>
    protected string[] deProcessIfEnabled(string[] data)
    {
        if (!_useCH) {
            return data;
        }
        for (int i=0;i<data.Length;i++) {
            data[i] = _skCH_renderer.DeProcess (data[i]);
        }
        return data;
    }
    
    protected string deProcessIfEnabled(string data)
    {
        return _useCH ? _skCH_renderer.DeProcess(data) : data;
    }
    
    protected string[] deProcessIfEnabled(List<string> data)
    {
        string[] ret = new string[data.Count];
        for(int i = 0; i < data.Count; i++)
        {
            ret[i] = deProcessIfEnabled(data[i]);
        }
        return ret;
    }

    /// <summary>
    /// Flips only when the in-flight file is the current one, so new writes go to the file that is
    /// not waiting on the server.
    /// </summary>
    protected void switchLogFileIfNeeded()
    {
        // if we are currently sending data, lets switch to the other file
        if (_saveFullPathNameBeingSent == currSaveFileFullPath)
        {
            _useLogA = !_useLogA;
        }
    }

    protected bool batchHasData(string fullPathName) { return _fileNeedsToSendToDB[fullPathName]; }
    protected void setBatchHasData(string fullPathName, bool hasData) { _fileNeedsToSendToDB[fullPathName] = hasData; }

    private void deleteLogFile(string nameOfFile) { MonoSingletonNoCreate<SaveLoadManager>.instance.deleteFile(nameOfFile); }
    
    /// <summary>
    /// Sends only when the current file has data. The path is recorded before sendData, which may
    /// return without sending; it then stays recorded until a successful reply clears it.
    /// </summary>
    protected virtual void sendBatch(float deltaTime = 0) 
    {
        if (batchHasData(currSaveFileFullPath))
        {
            _saveFullPathNameBeingSent = currSaveFileFullPath;
            sendData(_command, getDataObject(), _sendDataResponseCallback);
        }
    }
    
    /// <summary>
    /// Marks the current file as having data even if nothing was written, so sendBatch does not
    /// skip it.
    /// </summary>
    public virtual void forceSendData()
    {   // called when app is told the world about to end for backgrounding etc.
        setBatchHasData(currSaveFileFullPath, true);
        sendBatch(0);
    }
    
    protected virtual void sendData(string command, Hashtable dataObj, delegateNetworkData callBack = null)
    {
        if (MonoSingletonNoCreate<DebugManager>.instance.dontSaveOnInterval)
        {
            return;
        }

        if (_sendDataCall != null && InternetConnectionControl.canAttemptServerCall())
        {
            _sendDataCall(command, dataObj, callBack);
        }
    }

    /// <summary>
    /// A reply counts as success only when it carries "s" set to true; otherwise the flags stay set
    /// and the next interval sends again.
    /// </summary>
    private void onSendDataResponse(object dataObject, string binary = "")
    {
        if (dataObject == null)
        {
            UnityEngine.Debug.Log("ERROR sending batch to server where dataObject=null!"); 
            return;
        }

        Dictionary<string, object> dic = (Dictionary<string, object>)dataObject;
        if (!dic.ContainsKey("s") || !(bool)dic["s"])
        {
            UnityEngine.Debug.Log("ERROR sending batch to server!");
            return;
        }
        
        // Uses the recorded path rather than currSaveFileFullPath, because writes may have
        // switched files since the send.
        _fileNeedsToSendToDB[_saveFullPathNameBeingSent] = false; // first mark it as having nothing to send
        
        if (_deleteFileOnServerSuccess)
        {
            deleteLogFile(_saveFullPathNameBeingSent);
        }
        
        _saveFullPathNameBeingSent = string.Empty;
    }

    /// <summary>
    /// Example: if only B exists, _useLogA is false and writing continues in B; if both or neither
    /// exist, A is used.
    /// </summary>
    private void setupLogFiles(string fileNameA, string fileNameB)
    {
        _saveFileA = fileNameA;
        _saveFileB = fileNameB;
        _saveFileAFullPath = _saveDirPath + fileNameA;
        _saveFileBFullPath = _saveDirPath + fileNameB;

        var fileAExists = fileExists(_saveFileAFullPath);
        var fileBExists = fileExists(_saveFileBFullPath);
        if (fileAExists) setBatchHasData(_saveFileAFullPath, true);
        if (fileBExists) setBatchHasData(_saveFileBFullPath, true);
        _useLogA = (fileAExists || !fileBExists);
    }

    public void reInitMaterialRenderer() { _skCH_renderer = MonoSingletonNoCreate<SaveLoadManager>.instance.getMaterialRenderer(); }

    /// <summary>
    /// Only the full paths change; flags for the new paths are set to false and no files are moved.
    /// </summary>
    public void switchDir(string newDir)
    {
        _saveFileAFullPath = newDir + _saveFileA;
        _saveFileBFullPath = newDir + _saveFileB;

        setBatchHasData(_saveFileAFullPath, false);
        setBatchHasData(_saveFileBFullPath, false);

    }


}

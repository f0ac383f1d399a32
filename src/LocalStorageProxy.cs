/*
 * Manages JSON cache files under the device documents path. It builds directory and file paths,
 * creates the directory on demand, and writes, reads, deletes or clears files. Write and clear
 * failures are logged and reported as false.
 */
using UnityEngine;
using System.Text;
using System.IO;

public class LocalStorageProxy : PureMVC.Patterns.Proxy {
	public LocalStorageProxy( string name ) : base(name) {
	}

	public string CacheFileDir(string cacheType = "")
	{
		string rootDir = PrivetorUtilities.Utils.GetMobileDeviceDocumentsPath();
		// Example: cacheType "menu" gives root/cache/menu/. The default empty type gives
		// root/cache//.
		string storeDir = rootDir + "/" + "cache" + "/" + cacheType + "/";
		if(! Directory.Exists(storeDir) )
		{
			Directory.CreateDirectory(storeDir);
		}
		return storeDir;
	}
	
	public string CacheFilePath(string cacheType = "", string fileCacheBreaker = "")
	{
		// Example: type "menu" and breaker "v2" give root/cache/menu/v2.json.
		string filePath = CacheFileDir(cacheType) + fileCacheBreaker + ".json";
		return filePath;
	}
	
	public bool CacheFileExists(string filePath){
		return File.Exists(filePath);
	}
	
	public bool WriteToCacheFile (string cacheType, string filePath, string fileContent) {
		try {
			
			using StreamWriter outfile = new StreamWriter(filePath, false, System.Text.Encoding.Default);
			outfile.Write(fileContent);
			outfile.Close();
				
			return true;
		}
		catch (System.Exception err) {
			HDebug.Log(err.StackTrace);
			return false;
		}
	}
	
	public void deleteFile(string filePath)
	{
		if(File.Exists(filePath)) File.Delete(filePath);
	}
	
	public bool CleanCacheDir(string cacheDir){
		try {
			// Deletes only files directly in the directory; subdirectories remain.
			string[] files = Directory.GetFiles(cacheDir);
			foreach (string file in files) 
				File.Delete(file);
			return true;
		}
		catch (System.Exception e) {
			HDebug.Log(e.StackTrace);
			return false;
		}
	}
	
	protected string ReadFromCacheFile (string pathName)
	{
		string result = null;
		// A null or empty path returns null. Read errors are not caught here.
		if(string.IsNullOrEmpty(pathName)) {
			return result;
		}
		result = File.ReadAllText(pathName);
		return result;
	}
	
}

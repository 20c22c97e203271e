/*
 * Plain record of a file's full name, MD5, size and a flag that defaults to false.
 */
using UnityEngine;

public class DownloadDataEntity
{
    public string FullName;
    /// <summary>
    /// md5
    /// </summary>
    public string MD5;
    public int Size;

    public bool IsFirstData = false;
}

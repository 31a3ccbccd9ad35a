/*
 * Request and response shapes for JsonFx-serialized server calls. Each Json_ request gets its
 * signKey from Support.GetSig when constructed. Each Result_ class mirrors a response's nested
 * data object, so field names must match the JSON keys.
 */
using UnityEngine;
using System.Collections.Generic;


using JsonFx.Json;
using UnityEngine.SceneManagement;


//서비스점검.
public class Json_2080 : UnityJsonDataHeader
{
  public int type;
  /// <summary>
  /// Computed once per instance, when the request object is created.
  /// </summary>
  public string signKey = Support.GetSig();
}

public class Result_2080 : Result_JsonBase
{
  public Result_2080_Inner data;

  public class Result_2080_Inner
  {
    public string serverIP;
    public string message;
    public int sStatus;
  }
}


//에셋리스트 갱신.
public class Json_2081 : UnityJsonDataHeader
{
  public int type;
  public string signKey = Support.GetSig();
}

public class Result_2081 : Result_JsonBase
{
  public Result_2081_Data data;

  public class AssetInfo
  {
    public int assetVer;
    public int fileID;
    public int size;
    public string URL;
  }

  public class Result_2081_Data
  {
    public List<AssetInfo> asset_list;
  }
}

public class Json_2092 : UnityJsonDataHeader
{
  public string signKey = Support.GetSig();
}

public class Result_2003 : Result_JsonBase
{
  public Result_2003_Data data;

  public class Result_2003_Data
  {
    public long serverTime;
  }
}

/*
 * Decodes fixed-layout records from a byte stream into public fields, one class per record shape.
 * Each class has two load overloads. The byte-array overload checks the array, wraps it in a
 * TdrReadBuf, calls the reader overload and reports how much was used. The reader overload clamps
 * the cut version and reads each field in declaration order, returning at the first error.
 * ResSkillAttrDesc holds arrays of AttrEffect, UnLockCondition and LimitLevel and hands its own
 * reader and cut version to their load, so nested records are read in place from the same stream
 * position.
 */
namespace  ResTable {
  //资源
  public class ResProp :  tsf4g_csharp_interface{
    /// <summary>
    /// The fields are read in exactly the order declared here, and that order is the stream layout:
    /// iPropID, szName, iFirstClass, iSecClass, iLevel, iCanUse, iStackCount, then szDescription.
    /// Reordering or retyping a field shifts every field after it.
    /// </summary>
    public int iPropID;
    public  byte[] szName;
    public int iFirstClass;
    public int iSecClass;
    public int iLevel;
    public int iCanUse;
    public int iStackCount;
    public  byte[] szDescription;
    /// <summary>
    /// These two constants bound the cut version that load accepts. Both are 1, so every cutVer
    /// passed in is turned into 1 before any field is read.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// Capacities of the two string fields. load reallocates a field to this size when it holds a
    /// shorter array.
    /// </summary>
    public static readonly  uint LENGTH_szName = 30;
    public static readonly  uint LENGTH_szDescription = 60;
    /// <summary>
    /// Pre-sizes both strings to their LENGTH_ capacities, so a fresh object loads without the
    /// reallocation branches in load firing.
    /// </summary>
    public ResProp() {
      szName = new byte[30];
      szDescription = new byte[60];
    }
    /// <summary>
    /// Does no work and always returns TDR_NO_ERROR. Field values stay as the constructor or the
    /// last load left them.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array and a size larger than the array. size itself is not checked
      // for zero or a negative value; only its upper bound is tested.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      // The reader only sees the first size bytes of buffer, so a record that would need more than
      // size bytes fails inside the reader overload rather than here.
      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // usedSize is written whether or not iRet is an error. A caller that reads several records
      // from one array should check iRet before advancing by usedSize.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads from the reader's current position onward, which lets several records, or a parent and
    /// its nested records, be decoded back to back from one TdrReadBuf.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      // Every record's reader overload makes this call first, including each nested record loaded
      // by ResSkillAttrDesc, so the reader is set the same way before each record's fields.
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // cutVer 0 means the current version, and anything above CURRVERSION is capped. For example,
      // 0 becomes 1, 1 stays 1, and 7 becomes 1.
      if (0 == cutVer || ResProp.CURRVERSION < cutVer)
      {
        cutVer = ResProp.CURRVERSION;
      }

      // After the clamp, cutVer lies between 1 and CURRVERSION. With BASEVERSION at 1 this branch
      // is not taken for any input.
      if (ResProp.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iPropID 类型 int
      iRet = srcBuf.readInt32(ref iPropID);
      // Each read has its own early return. On failure the fields read before it already hold new
      // values, and the ones after it keep their old values.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // A caller may have put a shorter array into the public szName. In that case a new 30-byte
      // array replaces it so readCString has the full count of room. An array of 30 bytes or more
      // is reused as it is.
      int szName_nNum = 30;
      if (szName.GetLength(0) < szName_nNum)
      {
         szName = new byte[ResProp.LENGTH_szName];
      }
      // 从流中取出变量 szName 类型 CString
      iRet = srcBuf.readCString(ref szName, szName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iFirstClass 类型 int
      iRet = srcBuf.readInt32(ref iFirstClass);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iSecClass 类型 int
      iRet = srcBuf.readInt32(ref iSecClass);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iLevel 类型 int
      iRet = srcBuf.readInt32(ref iLevel);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iCanUse 类型 int
      iRet = srcBuf.readInt32(ref iCanUse);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iStackCount 类型 int
      iRet = srcBuf.readInt32(ref iStackCount);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // The same capacity guard as for szName, here with 60. It only matters if szDescription was
      // replaced after construction.
      int szDescription_nNum = 60;
      if (szDescription.GetLength(0) < szDescription_nNum)
      {
         szDescription = new byte[ResProp.LENGTH_szDescription];
      }
      // 从流中取出变量 szDescription 类型 CString
      iRet = srcBuf.readCString(ref szDescription, szDescription_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Reaching this line means every read returned TDR_NO_ERROR, so iRet holds that value.
      return iRet;
    }
  };
  // 玩家外形描述信息
  public class RoleCreateFigure_C :  tsf4g_csharp_interface{
    /// <summary>
    /// Stream layout: iSuitID, iGender, then szName and szIcon, each read with a count of 32.
    /// </summary>
    public int iSuitID;
    public int iGender;
    public  byte[] szName;
    public  byte[] szIcon;
    /// <summary>
    /// Both version constants are 1, so load accepts any cutVer after clamping it to 1.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    public static readonly  uint LENGTH_szName = 32;
    public static readonly  uint LENGTH_szIcon = 32;
    /// <summary>
    /// Allocates both strings at 32 bytes, matching LENGTH_szName and LENGTH_szIcon, so load reuses
    /// them.
    /// </summary>
    public RoleCreateFigure_C() {
      szName = new byte[32];
      szIcon = new byte[32];
    }
    /// <summary>
    /// A no-op that always reports success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Same guard as in every record: a null or empty array, or a size past the array's end,
      // returns TDR_ERR_INVALID_BUFFER_PARAMETER without touching any field.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // The byte count is reported even after a failed read, so check iRet first.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      // Prepares the reader before the version check and the reads, as in the other records.
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Maps 0 and any value above 1 to 1; an explicit 1 passes unchanged.
      if (0 == cutVer || RoleCreateFigure_C.CURRVERSION < cutVer)
      {
        cutVer = RoleCreateFigure_C.CURRVERSION;
      }

      if (RoleCreateFigure_C.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iSuitID 类型 int
      iRet = srcBuf.readInt32(ref iSuitID);
      // The first failed read ends the load, so iGender and both strings keep their previous
      // contents if iSuitID cannot be read.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iGender 类型 int
      iRet = srcBuf.readInt32(ref iGender);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Restores the 32-byte capacity if szName was swapped for a shorter array; otherwise the
      // existing array receives the string.
      int szName_nNum = 32;
      if (szName.GetLength(0) < szName_nNum)
      {
         szName = new byte[RoleCreateFigure_C.LENGTH_szName];
      }
      // 从流中取出变量 szName 类型 CString
      iRet = srcBuf.readCString(ref szName, szName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Same guard for szIcon. It runs only after szName has been read successfully.
      int szIcon_nNum = 32;
      if (szIcon.GetLength(0) < szIcon_nNum)
      {
         szIcon = new byte[RoleCreateFigure_C.LENGTH_szIcon];
      }
      // 从流中取出变量 szIcon 类型 CString
      iRet = srcBuf.readCString(ref szIcon, szIcon_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Only reached when all four reads succeed.
      return iRet;
    }
  };
  //动作客户端表
  public class RoomAction_Client :  tsf4g_csharp_interface{
    /// <summary>
    /// Ints are read with readInt32 and the b-prefixed fields with readUInt8. The stream
    /// interleaves the two kinds, so each field's type fixes where the next field starts.
    /// </summary>
    public int iID;
    public  byte[] szName;
    public  byte bActionType;
    public int iGiftID;
    public int iBehavID1;
    public int iBehavID2;
    public  byte bSceneID;
    public  byte bSceneEffectID;
    public int iDuration;
    public  byte bIsSameSex;
    public  byte bIsNotSameSex;
    public  byte bOnlyShowRelevant;
    public  byte[] szTips;
    public  byte bIsNeedAccept;
    public  byte[] szReqText;
    public  byte[] szZouMaDengText;
    public  byte[] szChatText;
    /// <summary>
    /// Version bounds are both 1, so every cutVer is clamped to 1.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// Capacity of each string field. szName is 32 and the other four are 128; load passes the same
    /// numbers to readCString.
    /// </summary>
    public static readonly  uint LENGTH_szName = 32;
    public static readonly  uint LENGTH_szTips = 128;
    public static readonly  uint LENGTH_szReqText = 128;
    public static readonly  uint LENGTH_szZouMaDengText = 128;
    public static readonly  uint LENGTH_szChatText = 128;
    /// <summary>
    /// Allocates all five strings at their LENGTH_ capacities so none of load's reallocation
    /// branches run on a fresh object.
    /// </summary>
    public RoomAction_Client() {
      szName = new byte[32];
      szTips = new byte[128];
      szReqText = new byte[128];
      szZouMaDengText = new byte[128];
      szChatText = new byte[128];
    }
    /// <summary>
    /// Always returns TDR_NO_ERROR and changes nothing.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null, empty or too-short array before any field is touched.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Written even when iRet reports a failure.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads seventeen fields in declaration order from the reader's current position.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // 0 and values above CURRVERSION both become CURRVERSION, which is 1.
      if (0 == cutVer || RoomAction_Client.CURRVERSION < cutVer)
      {
        cutVer = RoomAction_Client.CURRVERSION;
      }

      // Cannot trigger while BASEVERSION is 1, since the clamp leaves cutVer at 1 or above.
      if (RoomAction_Client.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iID 类型 int
      iRet = srcBuf.readInt32(ref iID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Guards the 32-byte capacity of szName against a shorter array assigned by a caller.
      int szName_nNum = 32;
      if (szName.GetLength(0) < szName_nNum)
      {
         szName = new byte[RoomAction_Client.LENGTH_szName];
      }
      // 从流中取出变量 szName 类型 CString
      iRet = srcBuf.readCString(ref szName, szName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bActionType 类型 byte
      iRet = srcBuf.readUInt8(ref bActionType);
      // bActionType comes right after the name string and before the three ints iGiftID, iBehavID1
      // and iBehavID2.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iGiftID 类型 int
      iRet = srcBuf.readInt32(ref iGiftID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iBehavID1 类型 int
      iRet = srcBuf.readInt32(ref iBehavID1);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iBehavID2 类型 int
      iRet = srcBuf.readInt32(ref iBehavID2);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bSceneID 类型 byte
      iRet = srcBuf.readUInt8(ref bSceneID);
      // bSceneID and bSceneEffectID are consecutive single bytes, followed by the int iDuration.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bSceneEffectID 类型 byte
      iRet = srcBuf.readUInt8(ref bSceneEffectID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iDuration 类型 int
      iRet = srcBuf.readInt32(ref iDuration);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bIsSameSex 类型 byte
      iRet = srcBuf.readUInt8(ref bIsSameSex);
      // bIsSameSex, bIsNotSameSex and bOnlyShowRelevant are three consecutive single bytes read
      // before szTips.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bIsNotSameSex 类型 byte
      iRet = srcBuf.readUInt8(ref bIsNotSameSex);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bOnlyShowRelevant 类型 byte
      iRet = srcBuf.readUInt8(ref bOnlyShowRelevant);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // szTips lies between the flag bytes and bIsNeedAccept. Its 128-byte capacity is restored
      // here if the field was replaced by a shorter array.
      int szTips_nNum = 128;
      if (szTips.GetLength(0) < szTips_nNum)
      {
         szTips = new byte[RoomAction_Client.LENGTH_szTips];
      }
      // 从流中取出变量 szTips 类型 CString
      iRet = srcBuf.readCString(ref szTips, szTips_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bIsNeedAccept 类型 byte
      iRet = srcBuf.readUInt8(ref bIsNeedAccept);
      // A failure here leaves szTips already updated while szReqText and the later strings stay
      // unchanged.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // szReqText, szZouMaDengText and szChatText are read back to back. Each gets the same
      // capacity guard with a count of 128.
      int szReqText_nNum = 128;
      if (szReqText.GetLength(0) < szReqText_nNum)
      {
         szReqText = new byte[RoomAction_Client.LENGTH_szReqText];
      }
      // 从流中取出变量 szReqText 类型 CString
      iRet = srcBuf.readCString(ref szReqText, szReqText_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Reallocation happens only when the current array is shorter than 128. A longer array is
      // kept and still read with a count of 128.
      int szZouMaDengText_nNum = 128;
      if (szZouMaDengText.GetLength(0) < szZouMaDengText_nNum)
      {
         szZouMaDengText = new byte[RoomAction_Client.LENGTH_szZouMaDengText];
      }
      // 从流中取出变量 szZouMaDengText 类型 CString
      iRet = srcBuf.readCString(ref szZouMaDengText, szZouMaDengText_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Last field of the record; its capacity guard works like the others.
      int szChatText_nNum = 128;
      if (szChatText.GetLength(0) < szChatText_nNum)
      {
         szChatText = new byte[RoomAction_Client.LENGTH_szChatText];
      }
      // 从流中取出变量 szChatText 类型 CString
      iRet = srcBuf.readCString(ref szChatText, szChatText_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // All reads succeeded, so iRet is TDR_NO_ERROR.
      return iRet;
    }
  };
  //场景客户端表
  public class RoomSelectSceneRes :  tsf4g_csharp_interface{
    /// <summary>
    /// Stream layout: iID, szSceneName, szSceneSpriteName, then iIsPutAway last, after the two
    /// strings.
    /// </summary>
    public int iID;
    public  byte[] szSceneName;
    public  byte[] szSceneSpriteName;
    public int iIsPutAway;
    /// <summary>
    /// Both constants are 1, so every cutVer is treated as 1.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    public static readonly  uint LENGTH_szSceneName = 32;
    public static readonly  uint LENGTH_szSceneSpriteName = 32;
    /// <summary>
    /// Both strings start at their 32-byte capacities.
    /// </summary>
    public RoomSelectSceneRes() {
      szSceneName = new byte[32];
      szSceneSpriteName = new byte[32];
    }
    /// <summary>
    /// No-op that reports success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array, or a size beyond its length.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // usedSize is set regardless of the result of load.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads the four fields from the reader's current position and returns at the first error.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // 0 and any value above 1 become 1.
      if (0 == cutVer || RoomSelectSceneRes.CURRVERSION < cutVer)
      {
        cutVer = RoomSelectSceneRes.CURRVERSION;
      }

      if (RoomSelectSceneRes.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iID 类型 int
      iRet = srcBuf.readInt32(ref iID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Reallocates szSceneName to 32 bytes only if it currently holds fewer.
      int szSceneName_nNum = 32;
      if (szSceneName.GetLength(0) < szSceneName_nNum)
      {
         szSceneName = new byte[RoomSelectSceneRes.LENGTH_szSceneName];
      }
      // 从流中取出变量 szSceneName 类型 CString
      iRet = srcBuf.readCString(ref szSceneName, szSceneName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Same capacity rule for szSceneSpriteName.
      int szSceneSpriteName_nNum = 32;
      if (szSceneSpriteName.GetLength(0) < szSceneSpriteName_nNum)
      {
         szSceneSpriteName = new byte[RoomSelectSceneRes.LENGTH_szSceneSpriteName];
      }
      // 从流中取出变量 szSceneSpriteName 类型 CString
      iRet = srcBuf.readCString(ref szSceneSpriteName, szSceneSpriteName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iIsPutAway 类型 int
      iRet = srcBuf.readInt32(ref iIsPutAway);
      // iIsPutAway is read only after both strings succeed. If a string read fails, this int keeps
      // its previous value.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Reached only on full success.
      return iRet;
    }
  };
  //属性效果组
  public class AttrEffect :  tsf4g_csharp_interface{
    /// <summary>
    /// Loaded on its own through the byte-array overload, and also as an element of
    /// ResSkillAttrDesc.astEffectList through the reader overload. Layout: two ints followed by a
    /// float read with readFloat.
    /// </summary>
    public int iEffectUint;
    public int iEffectBase;
    public float fEffectAdd;
    /// <summary>
    /// Version bounds of 1, so any cutVer is clamped to 1 here as well.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// The record has no array fields, so the constructor allocates nothing.
    /// </summary>
    public AttrEffect() {
    }
    /// <summary>
    /// Always succeeds without changing any field.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Only used when this record is loaded on its own; nested loads from ResSkillAttrDesc skip
      // this check and go straight to the reader overload.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Reported even when iRet is an error.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// When called from ResSkillAttrDesc, the cutVer passed in has already been clamped by the
    /// parent and is clamped again against this class's own constants.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Maps 0 and anything above CURRVERSION to CURRVERSION.
      if (0 == cutVer || AttrEffect.CURRVERSION < cutVer)
      {
        cutVer = AttrEffect.CURRVERSION;
      }

      if (AttrEffect.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iEffectUint 类型 int
      iRet = srcBuf.readInt32(ref iEffectUint);
      // A failed int read returns before fEffectAdd is touched.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iEffectBase 类型 int
      iRet = srcBuf.readInt32(ref iEffectBase);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 fEffectAdd 类型 float
      iRet = srcBuf.readFloat(ref fEffectAdd);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // All three reads succeeded.
      return iRet;
    }
  };
  //技能解锁条件
  public class UnLockCondition :  tsf4g_csharp_interface{
    /// <summary>
    /// Two ints, iCondition then iValue. ResSkillAttrDesc reads three of these in a row for
    /// astConditionList.
    /// </summary>
    public int iCondition;
    public int iValue;
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// Nothing to allocate; both fields start at 0.
    /// </summary>
    public UnLockCondition() {
    }
    /// <summary>
    /// Always reports success.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Guards standalone loads; nested loads reach the reader overload directly.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Set whether or not the load succeeded.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Uses the reader passed in, so when nested it continues from wherever the parent's previous
    /// field ended.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Clamps 0 or any value above 1 to 1.
      if (0 == cutVer || UnLockCondition.CURRVERSION < cutVer)
      {
        cutVer = UnLockCondition.CURRVERSION;
      }

      if (UnLockCondition.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iCondition 类型 int
      iRet = srcBuf.readInt32(ref iCondition);
      // If iCondition fails, iValue keeps its old value.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iValue 类型 int
      iRet = srcBuf.readInt32(ref iValue);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Both ints were read.
      return iRet;
    }
  };
  //淬炼等级
  public class LimitLevel :  tsf4g_csharp_interface{
    /// <summary>
    /// Two ints, iLevel then iTaskID. ResSkillAttrDesc reads six of these for astLimitLevelList.
    /// </summary>
    public int iLevel;
    public int iTaskID;
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// No arrays to allocate.
    /// </summary>
    public LimitLevel() {
    }
    /// <summary>
    /// No-op that always succeeds.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Same parameter check as every record's byte-array overload.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Reported whatever the outcome.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads both ints from the shared reader when called by the parent record.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Clamps the cut version to 1.
      if (0 == cutVer || LimitLevel.CURRVERSION < cutVer)
      {
        cutVer = LimitLevel.CURRVERSION;
      }

      if (LimitLevel.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iLevel 类型 int
      iRet = srcBuf.readInt32(ref iLevel);
      // The first failure stops the load before iTaskID.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iTaskID 类型 int
      iRet = srcBuf.readInt32(ref iTaskID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Both reads succeeded.
      return iRet;
    }
  };
  //技能属性描述
  public class ResSkillAttrDesc :  tsf4g_csharp_interface{
    /// <summary>
    /// Layout: iAttrID, szName(30), szDesc(90), iMaxLevel, then four pairs of a count byte and a
    /// fixed list: 2 AttrEffect, 3 UnLockCondition, 6 stage bytes and 6 LimitLevel, ending with
    /// szUnLockCondiTxt(90).
    /// </summary>
    public int iAttrID;
    public  byte[] szName;
    public  byte[] szDesc;
    public int iMaxLevel;
    /// <summary>
    /// bEffectNum, bConditionNum, bStageNum and bLimitLevelNum are read and stored, but load never
    /// uses them to limit a loop. Every list is read at its full fixed length.
    /// </summary>
    public  byte bEffectNum;
    public AttrEffect[] astEffectList;
    public  byte bConditionNum;
    public UnLockCondition[] astConditionList;
    public  byte bStageNum;
    public  byte[] szStageList;
    public  byte bLimitLevelNum;
    public LimitLevel[] astLimitLevelList;
    public  byte[] szUnLockCondiTxt;
    /// <summary>
    /// Both constants are 1. The same cutVer value is handed to each nested load, which clamps it
    /// again against its own constants.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// Capacities of the three strings. Each is passed to readCString as its count.
    /// </summary>
    public static readonly  uint LENGTH_szName = 30;
    public static readonly  uint LENGTH_szDesc = 90;
    public static readonly  uint LENGTH_szUnLockCondiTxt = 90;
    /// <summary>
    /// Creates a new object in every slot of the three record arrays, so load can call load on each
    /// element without meeting a null. The array sizes of 2, 3, 6 and 6 match the counts that load
    /// reads.
    /// </summary>
    public ResSkillAttrDesc() {
      szName = new byte[30];
      szDesc = new byte[90];
      astEffectList=new AttrEffect[2];
      for (int i=0; i<2; ++i)
      {
        astEffectList[i]=new AttrEffect();
      }
      astConditionList=new UnLockCondition[3];
      for (int i=0; i<3; ++i)
      {
        astConditionList[i]=new UnLockCondition();
      }
      szStageList = new byte[6];
      astLimitLevelList=new LimitLevel[6];
      for (int i=0; i<6; ++i)
      {
        astLimitLevelList[i]=new LimitLevel();
      }
      szUnLockCondiTxt = new byte[90];
    }
    /// <summary>
    /// Does nothing and reports success; nested elements are not touched.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects bad buffer arguments before anything is read.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Covers the whole record including every nested element, and is written even on failure.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads scalars, strings, counts and nested records in one pass over the reader, returning at
    /// the first failure from any level.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // 0 or any value above 1 becomes 1 before the nested loads receive it.
      if (0 == cutVer || ResSkillAttrDesc.CURRVERSION < cutVer)
      {
        cutVer = ResSkillAttrDesc.CURRVERSION;
      }

      if (ResSkillAttrDesc.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iAttrID 类型 int
      iRet = srcBuf.readInt32(ref iAttrID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Restores the 30-byte capacity of szName if a shorter array was assigned.
      int szName_nNum = 30;
      if (szName.GetLength(0) < szName_nNum)
      {
         szName = new byte[ResSkillAttrDesc.LENGTH_szName];
      }
      // 从流中取出变量 szName 类型 CString
      iRet = srcBuf.readCString(ref szName, szName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Same guard for szDesc with a capacity of 90.
      int szDesc_nNum = 90;
      if (szDesc.GetLength(0) < szDesc_nNum)
      {
         szDesc = new byte[ResSkillAttrDesc.LENGTH_szDesc];
      }
      // 从流中取出变量 szDesc 类型 CString
      iRet = srcBuf.readCString(ref szDesc, szDesc_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iMaxLevel 类型 int
      iRet = srcBuf.readInt32(ref iMaxLevel);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 bEffectNum 类型 byte
      iRet = srcBuf.readUInt8(ref bEffectNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // If a caller shrank astEffectList, it is rebuilt with two new AttrEffect objects. A longer
      // array is kept, but only its first 2 elements are read.
      int astEffectList_nNum = 2;
      if (astEffectList.Length < astEffectList_nNum)
      {
         astEffectList = new AttrEffect[2];
         for (int i=0; i<2; ++i)
         {
           astEffectList[i]=new AttrEffect();
         }
      }
      // Loops over all 2 slots whatever bEffectNum says. For example, with bEffectNum = 1 the
      // stream still holds two AttrEffect records and both are loaded.
      for (int i=0; i<astEffectList_nNum; ++i)
      {
        // Each element reads from the same reader with the parent's cutVer. A failure returns
        // immediately, leaving earlier elements loaded and later ones unchanged.
        iRet = astEffectList[i].load(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }

    // 从流中取出变量 bConditionNum 类型 byte
      iRet = srcBuf.readUInt8(ref bConditionNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Rebuilds astConditionList with three new objects only if it holds fewer than 3.
      int astConditionList_nNum = 3;
      if (astConditionList.Length < astConditionList_nNum)
      {
         astConditionList = new UnLockCondition[3];
         for (int i=0; i<3; ++i)
         {
           astConditionList[i]=new UnLockCondition();
         }
      }
      // Always reads all three UnLockCondition records, i.e. six ints, regardless of
      // bConditionNum.
      for (int i=0; i<astConditionList_nNum; ++i)
      {
        iRet = astConditionList[i].load(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }

    // 从流中取出变量 bStageNum 类型 byte
      iRet = srcBuf.readUInt8(ref bStageNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // szStageList is a plain byte list, not a string. It is resized to 6 only if shorter.
      int szStageList_nNum = 6;
      if (szStageList.Length < szStageList_nNum)
      {
         szStageList = new byte[6];
      }
      for (int i=0; i<szStageList_nNum; ++i)
      {
        // Reads the 6 stage bytes one at a time straight into the array elements by ref. A failure
        // at index i leaves indices 0 to i-1 updated.
        iRet = srcBuf.readUInt8(ref szStageList[i]);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }

    // 从流中取出变量 bLimitLevelNum 类型 byte
      iRet = srcBuf.readUInt8(ref bLimitLevelNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Rebuilds astLimitLevelList with six new LimitLevel objects only if it holds fewer than 6.
      int astLimitLevelList_nNum = 6;
      if (astLimitLevelList.Length < astLimitLevelList_nNum)
      {
         astLimitLevelList = new LimitLevel[6];
         for (int i=0; i<6; ++i)
         {
           astLimitLevelList[i]=new LimitLevel();
         }
      }
      // All six LimitLevel records, i.e. twelve ints, are read regardless of bLimitLevelNum.
      for (int i=0; i<astLimitLevelList_nNum; ++i)
      {
        iRet = astLimitLevelList[i].load(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }

      // Final field. Its 90-byte capacity is restored if a shorter array was assigned.
      int szUnLockCondiTxt_nNum = 90;
      if (szUnLockCondiTxt.GetLength(0) < szUnLockCondiTxt_nNum)
      {
         szUnLockCondiTxt = new byte[ResSkillAttrDesc.LENGTH_szUnLockCondiTxt];
      }
      // 从流中取出变量 szUnLockCondiTxt 类型 CString
      iRet = srcBuf.readCString(ref szUnLockCondiTxt, szUnLockCondiTxt_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Every scalar, string and nested element was read successfully.
      return iRet;
    }
  };
  //技能属性升级表
  public class ResSkillAttrLevelUp :  tsf4g_csharp_interface{
    /// <summary>
    /// Five ints in the order iLevel, iNeedExp, iTotalExp, iConsumeType, iConsumeNum.
    /// </summary>
    public int iLevel;
    public int iNeedExp;
    public int iTotalExp;
    public int iConsumeType;
    public int iConsumeNum;
    /// <summary>
    /// Version bounds of 1.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    /// <summary>
    /// No array fields, so nothing to allocate.
    /// </summary>
    public ResSkillAttrLevelUp() {
    }
    /// <summary>
    /// Always returns TDR_NO_ERROR.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null or empty array, or a size larger than the array.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Set even if a read failed.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads the five ints in order from the reader's current position.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Maps 0 and values above 1 to 1.
      if (0 == cutVer || ResSkillAttrLevelUp.CURRVERSION < cutVer)
      {
        cutVer = ResSkillAttrLevelUp.CURRVERSION;
      }

      if (ResSkillAttrLevelUp.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iLevel 类型 int
      iRet = srcBuf.readInt32(ref iLevel);
      // Each of the five reads returns early on failure, leaving the remaining ints unchanged.
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iNeedExp 类型 int
      iRet = srcBuf.readInt32(ref iNeedExp);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iTotalExp 类型 int
      iRet = srcBuf.readInt32(ref iTotalExp);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iConsumeType 类型 int
      iRet = srcBuf.readInt32(ref iConsumeType);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

    // 从流中取出变量 iConsumeNum 类型 int
      iRet = srcBuf.readInt32(ref iConsumeNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // All five ints were read.
      return iRet;
    }
  };
  //技能培训课程属性表
  public class ResSkillAttrCourse :  tsf4g_csharp_interface{
    /// <summary>
    /// Layout: iCourseID, then szName(30) and szDesc(90), the same capacities as the matching
    /// strings in ResSkillAttrDesc.
    /// </summary>
    public int iCourseID;
    public  byte[] szName;
    public  byte[] szDesc;
    /// <summary>
    /// Both constants are 1, so any cutVer is clamped to 1.
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly  uint CURRVERSION = 1;
    public static readonly  uint LENGTH_szName = 30;
    public static readonly  uint LENGTH_szDesc = 90;
    /// <summary>
    /// Allocates both strings at their capacities.
    /// </summary>
    public ResSkillAttrCourse() {
      szName = new byte[30];
      szDesc = new byte[90];
    }
    /// <summary>
    /// Reports success and changes nothing.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Same buffer guard as the other records.
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load (ref srcBuf, cutVer);
      // Written whatever the result of load.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }

    /// <summary>
    /// Reads the three fields in order and stops at the first failure.
    /// </summary>
    public  tsf4g_tdr_csharp.TdrError.ErrorType load (ref  tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // 0 and anything above CURRVERSION become CURRVERSION.
      if (0 == cutVer || ResSkillAttrCourse.CURRVERSION < cutVer)
      {
        cutVer = ResSkillAttrCourse.CURRVERSION;
      }

      if (ResSkillAttrCourse.BASEVERSION > cutVer)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // 从流中取出变量 iCourseID 类型 int
      iRet = srcBuf.readInt32(ref iCourseID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Replaces szName with a 30-byte array only if the current one is shorter.
      int szName_nNum = 30;
      if (szName.GetLength(0) < szName_nNum)
      {
         szName = new byte[ResSkillAttrCourse.LENGTH_szName];
      }
      // 从流中取出变量 szName 类型 CString
      iRet = srcBuf.readCString(ref szName, szName_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // Same rule for szDesc with 90.
      int szDesc_nNum = 90;
      if (szDesc.GetLength(0) < szDesc_nNum)
      {
         szDesc = new byte[ResSkillAttrCourse.LENGTH_szDesc];
      }
      // 从流中取出变量 szDesc 类型 CString
      iRet = srcBuf.readCString(ref szDesc, szDesc_nNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Reached only after all three reads succeed.
      return iRet;
    }
  };
}

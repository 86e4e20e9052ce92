/*
 * Holds a leaf's changing state (a status byte, two fixed 512-byte C-string buffers and a nested
 * AppDynamicAttr) and moves it into and out of TDR buffers. The byte[] overloads of pack, unpack
 * and load check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the
 * buffer overloads. Those overloads handle the fields in one fixed order: status, connect URL,
 * ping URL (only when the effective version is at least VERSION_szPingUrl), then the nested
 * attribute with the same cutVer. pack and unpack use length-prefixed strings, while load reads
 * each string as a fixed 512-byte block after disabling endian conversion. visualize renders the
 * same fields as indented text.
 */
using System;

using tsf4g_tdr_csharp;

namespace tdir_cs
{
    public class LeafDynamicInfo:tsf4g_csharp_interface
    {
        /// <summary>
        /// Allocates each string buffer at its full 512-byte capacity. construct does not clear
        /// them, so a reused instance keeps its earlier string bytes until they are overwritten.
        /// </summary>
        public LeafDynamicInfo()
        {
            this.szConnectUrl = new byte[512];
            this.szPingUrl = new byte[512];
            this.stAppAttr = new AppDynamicAttr();
        }

        /// <summary>
        /// Sets the defaults: chStatus becomes 1 and stAppAttr is constructed. The URL buffers are
        /// left as they are, and the nested error, if any, is returned.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            this.chStatus = (SByte)1;

            iRet = this.stAppAttr.construct();
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        #region pack
        /// <summary>
        /// size may be smaller than the array but never larger. buffer and usedSize are replaced
        /// only when packing succeeds; on an error both keep the values the caller passed in.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one newer than this type knows, means "use the current layout", so
            // both 0 and 9 become 7. A version below BASEVERSION is refused before any byte is
            // written.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt8(this.chStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Records where the 4-byte length prefix goes, so the prefix can be filled in after
            // the string's byte count is known.
            int usedSize = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int usedSizeForszConnectUrl = destBuf.getUsedSize();
            int nLentszConnectUrl = TdrTypeUtil.cstrlen(this.szConnectUrl);

            // Refuses strings of 512 characters or more, so the text plus its terminator always
            // fits the 512-byte array that unpack checks against.
            if (nLentszConnectUrl >= 512)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(this.szConnectUrl, nLentszConnectUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The terminator is written separately because writeCString is given only the
            // character count.
            iRet = destBuf.writeUInt8((byte)0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The prefix counts the text plus its terminator. For "abc", three characters and one
            // zero are written, so 4 goes into the reserved slot, followed on the wire by a, b, c,
            // 0.
            int iBuffLenForszConnectUrl = destBuf.getUsedSize() - usedSizeForszConnectUrl;
            iRet = destBuf.writeUInt32((UInt32)(iBuffLenForszConnectUrl), usedSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
			// The ping URL exists only from version 7 onward. Packing with a cutVer of 1 to 6
			// leaves it out entirely, length prefix included, so the reader must be given the same
			// cutVer to stay aligned.
			if (LeafDynamicInfo.VERSION_szPingUrl <= cutVer)
			{
				int _usedSizeByIndriver = destBuf.getUsedSize();
				iRet = destBuf.reserve(4);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
	            
				int _usedSizeForszPingUrl = destBuf.getUsedSize();
				int _nLentszPingUrl = TdrTypeUtil.cstrlen(this.szPingUrl);
	            
				if (_nLentszPingUrl >= 512)
				{
				    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				iRet = destBuf.writeCString(this.szPingUrl, _nLentszPingUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
	            
				iRet = destBuf.writeUInt8((byte)0);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
	            
				int _iBuffLenForszPingUrl = destBuf.getUsedSize() - _usedSizeForszPingUrl;
				iRet = destBuf.writeUInt32((UInt32)(_iBuffLenForszPingUrl), _usedSizeByIndriver);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
			}

            // The nested attribute comes last and receives the already normalized cutVer.
            iRet = this.stAppAttr.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;

        }
        #endregion

        #region unpack
        /// <summary>
        /// Unlike pack, this sets usedSize even when unpacking fails, reporting how many bytes were
        /// consumed before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fields are read in exactly the order pack writes them. Any change to one order must
            // be mirrored in the other, or every later field shifts.
            iRet = srcBuf.readInt8(ref this.chStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            UInt32 iBuffLenForszConnectUrl = 0;
            iRet = srcBuf.readUInt32(ref iBuffLenForszConnectUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The declared length is checked against the unread bytes and against the 512-byte
            // array before anything is copied, so an oversized prefix fails without overrunning
            // either.
            if ((long)iBuffLenForszConnectUrl > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if ((int)iBuffLenForszConnectUrl > this.szConnectUrl.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // A length of zero is refused because every packed string carries at least its
            // terminator.
            if (1 > iBuffLenForszConnectUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref this.szConnectUrl, (int)iBuffLenForszConnectUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The last copied byte must be the terminator written by pack.
            if (szConnectUrl[iBuffLenForszConnectUrl - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The text must also contain no earlier zero. With a declared length of 4 and bytes
            // "ab\0\0", cstrlen gives 2, plus 1 is 3, which is not 4, so this returns
            // TDR_ERR_STR_LEN_CONFLICT.
            int nStrLenForszConnectUrl = TdrTypeUtil.cstrlen(this.szConnectUrl) + 1;
            if ((int)iBuffLenForszConnectUrl != nStrLenForszConnectUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // For cutVer below 7 nothing is read for the ping URL, and szPingUrl keeps whatever
            // bytes it held before the call.
            if (LeafDynamicInfo.VERSION_szPingUrl <= cutVer)
            {
				UInt32 _iBuffLenForszPingUrl = 0;
				iRet = srcBuf.readUInt32(ref _iBuffLenForszPingUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
				if ((long)_iBuffLenForszPingUrl > srcBuf.getLeftSize())
				{
				    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}
	            
				if ((int)_iBuffLenForszPingUrl > this.szPingUrl.GetLength(0))
				{
				    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				if (1 > _iBuffLenForszPingUrl)
				{
				    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}
				iRet = srcBuf.readCString(ref this.szPingUrl, (int)_iBuffLenForszPingUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
				if (szPingUrl[_iBuffLenForszPingUrl - 1] != 0)
				{
				    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
	            
				int _nStrLenForszPingUrl = TdrTypeUtil.cstrlen(this.szPingUrl) + 1;
				if ((int)_iBuffLenForszPingUrl != _nStrLenForszPingUrl)
				{
				    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
            }
            else
            {
            }

            // By this point the status and string fields are already overwritten, so a failure in
            // the nested attribute leaves this object partly updated.
            iRet = this.stAppAttr.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;

        }
        #endregion

        #region load
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads a layout without length prefixes: the status byte, then one whole 512-byte block
        /// per string, then the nested attribute's load. disableEndian is applied to srcBuf before
        /// the first read.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt8(ref this.chStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Always consumes 512 bytes, wherever the terminator falls inside them.
            int iBuffLenForszConnectUrl = 512;
            iRet = srcBuf.readCString(ref this.szConnectUrl, iBuffLenForszConnectUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (LeafDynamicInfo.VERSION_szPingUrl <= cutVer)
            {
                int _iBuffLenForszPingUrl = 512;
                iRet = srcBuf.readCString(ref this.szPingUrl, _iBuffLenForszPingUrl);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
            }

            iRet = this.stAppAttr.load(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;

        }
        #endregion

        #region visualize
        /// <summary>
        /// Renders into a fresh TdrVisualBuf and returns its text even when rendering stops on an
        /// error, so buffer may then hold partial output.
        /// </summary>
        public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
        {
            TdrVisualBuf destBuf = new TdrVisualBuf();
            TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);

            buffer = destBuf.getVisualBuf();
            return iRet;
        }

        public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // chStatus is shown as two hex digits, so the default 1 prints as 0x01.
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chStatus]", "0x{0:x2}", this.chStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szConnectUrl]", this.szConnectUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // szPingUrl is printed whatever version the data came from, since visualize takes no
            // cutVer.
            iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szPingUrl]", this.szPingUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // A header line for the nested attribute comes before its fields, which are indented
            // one level deeper. A negative indent is passed through unchanged instead of being
            // incremented.
            iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stAppAttr]", true);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > indent)
            {
                iRet = this.stAppAttr.visualize(ref destBuf, indent, separator);
            }
            else
            {
                iRet = this.stAppAttr.visualize(ref destBuf, indent + 1, separator);
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;

        }
        #endregion

        /// <summary>
        /// This overload only validates and wraps the array; its result always comes from the
        /// overload below.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);

            return iRet;
        }

        /// <summary>
        /// No size-info field is defined for this type, so this always returns
        /// TDR_ERR_HAVE_NOT_SET_SIZEINFO and never writes sizeInfo.
        /// </summary>
        public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
        {
            return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
        }

        /// <summary>
        /// Together with CURRVERSION, this bounds the cutVer values that pack, unpack and load
        /// accept after normalization: 1 through 7.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 7;
		/// <summary>
		/// The first version whose layout includes szPingUrl; it matches CURRVERSION, so only the
		/// current layout carries it.
		/// </summary>
		public static readonly UInt32 VERSION_szPingUrl = 7;

        public SByte chStatus;
        public byte[] szConnectUrl;
        public byte[] szPingUrl;
        public AppDynamicAttr stAppAttr;

    };

}

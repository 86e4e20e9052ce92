/*
 * Serializes a single zero-terminated byte string held in a 256-byte szBuf. pack writes a 4-byte
 * length placeholder, then the string bytes and a terminating zero, and then fills the placeholder
 * with the number of bytes written after it. unpack reads that count, checks it against the
 * remaining input and the array, reads that many bytes, and requires them to end exactly at the
 * first zero. load instead reads a fixed 256-byte string with no length prefix and with endian
 * handling turned off. The array overloads check the raw buffer and wrap it for the buffer
 * overloads, and each step returns the first failing TdrError.ErrorType.
 */
namespace tdir_cs{
  public  class AppStaticAttr: tsf4g_csharp_interface
  { 
			
	 /// <summary>
	 /// Holds the string plus its terminator. pack rejects lengths of 256 or more, so at most 255
	 /// bytes of text travel with one zero byte.
	 /// </summary>
	 public byte[]	szBuf;

    public AppStaticAttr() 
    {
        szBuf = new byte[ 256 ];
	 }
	    /// <summary>
	    /// Same cutVer clamp as elsewhere: 0 or anything above CURRVERSION becomes 1, and anything
	    /// below BASEVERSION is rejected.
	    /// </summary>
	    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

 public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
     tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		

           		return ret;
    }
 
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)    
    {
	    // Rejects a null or empty array and a size larger than the array before anything is
	    // written.
	    if( buffer == null || buffer.GetLength(0) == 0 || (size) > buffer.GetLength(0))
	    {
	         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	    }

	     tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
	     tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);

	    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
	    {
		    // Written back only when packing succeeds.
		    buffer = destBuf.getBeginPtr();
		    usedSize = destBuf.getUsedSize();
	    }

	    return ret;
    }
    
    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)    
    {
    	
    	tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		

    	 if  (cutVer == 0 || cutVer > CURRVERSION) 
    	 {
                cutVer = CURRVERSION;
            }
	   if  (BASEVERSION > cutVer)
	   {
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	   }

   
	    //定义一个int记录当前偏移地址
	   int beginOffset = destBuf.getUsedSize();
           	
   

	  
           
	   // Four bytes are set aside at beginOffset. actualBegin then marks where the payload starts,
	   // so the stored length does not count the prefix itself.
	   ret =destBuf.reserve(4);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
             	   return ret;
	   }

	   int actualBegin = destBuf.getUsedSize();


	 	   int len_szBuf = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBuf);
	   // The limit leaves room in the 256-byte layout for the terminator that unpack and load rely
	   // on.
	   if (len_szBuf >= 256)
	   {
		   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	   }
	   ret =destBuf.writeCString(szBuf, len_szBuf);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR !=ret)
	   {
                    return ret;
	   }
		// The zero is written separately because writeCString is given only len_szBuf bytes.
		ret = destBuf.writeUInt8(0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
	
	   // For "abc", three bytes plus the terminator give actualSize 4. That value is written as a
	   // uint back at beginOffset, for 8 bytes in total.
	   int actualSize = destBuf.getUsedSize() - actualBegin;
	   //把实际长度写进之前为长度预留的4Bytes
	   ret =destBuf.writeUInt32( (uint)actualSize, beginOffset );
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                 return ret;
	   }

	return ret;
    }
    
    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
    {
	    if( buffer == null || buffer.GetLength(0) == 0 || (size) > buffer.GetLength(0))
	    {
	         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	    }

	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

	    // usedSize is set even when unpacking fails.
	    usedSize = srcBuf.getUsedSize();
	    return ret;
    }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)    
    {
    	tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		

    	 if  (cutVer == 0 || cutVer > CURRVERSION)
    	 {
                cutVer = CURRVERSION;
            }
	   if  (BASEVERSION > cutVer)
	   {
		    return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	   }

 	
	   uint actualSize = 0;
            ret =srcBuf.readUInt32( ref actualSize);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                    return ret;
            }

	   // The declared size must fit the remaining input, must fit in szBuf (256), and must be at
	   // least 1, so that actualSize-1 below is a valid index.
	   if ((long)actualSize > srcBuf.getLeftSize())
	   {
	   			return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	   }

		if ((int)actualSize > szBuf.GetLength(0))
		{
				return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		if (actualSize < 1 )
		{
				return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

	   ret =srcBuf.readCString( ref szBuf, (int)actualSize);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                  return ret;
	   }
	   // The last byte read must be zero, and the first zero must be that byte. For actualSize 4,
	   // the bytes "ab\0\0" are rejected because cstrlen gives 2, plus 1 is 3.
	   if (szBuf[actualSize-1] != 0)
	   {
	   		return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	   }

	   int len_szBuf_Plus_1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szBuf) + 1;



	   if (actualSize !=  len_szBuf_Plus_1 )
	   {
		return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	   }

	return ret;
    }
        /**
	 *加载
	 */
    
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
    {
	    if( buffer == null || buffer.GetLength(0) == 0 || (size) > buffer.GetLength(0))
	    {
	         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	    }

	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = load(ref srcBuf, cutVer);

	    usedSize = srcBuf.getUsedSize();
	    return ret;
    }
    
    public tsf4g_tdr_csharp.TdrError.ErrorType load( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
    {
        // Endian conversion is switched off on the caller's srcBuf before reading.
        srcBuf.disableEndian();
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		

    	 if (cutVer == 0 || cutVer > CURRVERSION) 
    	 {
                cutVer = CURRVERSION;
         }



	   if (BASEVERSION > cutVer)
	   {
		    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	   }


		   // Reads a fixed 256 bytes with no length prefix and no terminator check, unlike unpack.
		   int cstrlen = 256;
	   ret =srcBuf.readCString( ref szBuf, cstrlen );
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                  return ret;
	   }


	return ret;
    }
    /**
	 *格式化成string
	 */
        
public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer,int indent, char separator)
    {
    
	    tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
	    // The formatted text is returned even if printString failed.
	    buffer = destBuf.getVisualBuf();
	    return ret;
    }

         public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf,int indent, char separator)    
    {
    	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		


	   ret = tsf4g_tdr_csharp.TdrBufUtil.printString( ref destBuf, indent, separator, "[szBuf]", szBuf);
		   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		   {
				   return       ret;
		   }

	return ret;
    }
    /*得到报文长度信息*/
    public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte []  buffer, int size,  ref uint sizeInfo)
    {
	    // Checks only the array length and size, then forwards to the buffer overload.
	    if( buffer.GetLength(0) == 0 || (size) > buffer.GetLength(0))
	    {
	         return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	    }

	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
	    tsf4g_tdr_csharp.TdrError.ErrorType ret = getSizeInfo( srcBuf, ref sizeInfo);
	    return       ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf,ref uint sizeInfo)    
    {

	// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without touching srcBuf or sizeInfo.
	return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
  }
}

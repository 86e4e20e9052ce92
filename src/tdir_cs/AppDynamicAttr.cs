/*
 * Serializes one record made of a 16-bit count wBufLen and up to 1024 signed bytes held in szBuf,
 * using the tsf4g TDR buffer types. Each public operation has two overloads: the array overload
 * checks the raw buffer, wraps it in a TdrWriteBuf, TdrReadBuf or TdrVisualBuf, and passes it to
 * the buffer overload that does the field work. pack and unpack carry wBufLen followed by exactly
 * wBufLen bytes. load reads wBufLen and then a fixed 1024 bytes, with endian handling turned off.
 * Every method stops at the first step that fails and returns that TdrError.ErrorType code.
 */
namespace tdir_cs{
  public  class AppDynamicAttr: tsf4g_csharp_interface
  { 
			
	 public ushort	wBufLen;
	 /// <summary>
	 /// Fixed 1024-slot storage created by the constructor; only the first wBufLen slots are
	 /// packed, unpacked or printed.
	 /// </summary>
	 public sbyte[]	szBuf;

    public AppDynamicAttr() 
    {
        szBuf = new sbyte[ 1024 ];
	 }
	    /// <summary>
	    /// Bounds for cutVer. A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION, and one
	    /// below BASEVERSION is rejected. With both set to 1, every accepted call runs with cutVer
	    /// 1.
	    /// </summary>
	    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

 /// <summary>
 /// Does no setup beyond the constructor and always reports success.
 /// </summary>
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
		    // buffer and usedSize are written back only on success; after a failure the caller's
		    // usedSize keeps its old value.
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

   
	 
           
	   // The count is written before it is checked against 1024, so an oversized wBufLen fails
	   // after the count is already in destBuf.
	   ret =destBuf.writeUInt16(wBufLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
		    return ret;
		}
	  
	   		   if (wBufLen > 1024 )
	   {
	   		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	   }
	   // Writes exactly wBufLen bytes. For example, wBufLen 3 produces one UInt16 followed by
	   // three Int8 values.
	   for(int i =0; (i < wBufLen); i ++)
	   {
		   ret =destBuf.writeInt8(szBuf[i]);
		   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		   {
		        return ret;
		   }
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

	    // Unlike pack, usedSize is set even when unpacking fails, and it shows how far reading
	    // got.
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

 	

           ret =srcBuf.readUInt16( ref wBufLen);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                    return ret;
	   }

		// This bound keeps i inside the 1024-slot szBuf. wBufLen still holds the value read from
		// the stream when this check fails.
		if (wBufLen > 1024)
		{
			return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
	   for (int i =0; (i < wBufLen); i ++)
	   {
		   ret =srcBuf.readInt8( ref szBuf[i]);
		   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		   {
			return ret;
		   }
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
        // Endian conversion is switched off on the caller's srcBuf, which is passed by reference,
        // before any field is read.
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


           ret =srcBuf.readUInt16( ref wBufLen);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                  return ret;
	   }
	   // Always fills all 1024 slots whatever wBufLen says, so a loaded record takes a UInt16 plus
	   // 1024 bytes of input, and wBufLen is not bounded here.
	   for (int i =0; (i < 1024); i ++)
	   {
		   ret =srcBuf.readInt8( ref szBuf[i]);
		   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		   {
                      return ret;
		   }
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
	    // The text built so far is handed back even when formatting fails partway through.
	    buffer = destBuf.getVisualBuf();
	    return ret;
    }

         public tsf4g_tdr_csharp.TdrError.ErrorType visualize( ref tsf4g_tdr_csharp.TdrVisualBuf destBuf,int indent, char separator)    
    {
    	    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;		


	   ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable( ref destBuf, indent, separator, "[wBufLen]", "{0:d}", wBufLen);
	   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
	   {
                   return       ret;
	   }

	   		   if (wBufLen > 1024)
	   		   {
	   		   		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	   		   }
		   ret = tsf4g_tdr_csharp.TdrBufUtil.printArray( ref destBuf, indent, separator, "[szBuf]", wBufLen);
		   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		   {
				   return       ret;
		   }
		   // Each element is appended as two hex digits, so szBuf[0] = 10 shows as 0x0a, and a
		   // final separator ends the array line.
		   for (int i =0; (i < wBufLen); i ++)
		   {
                   ret = destBuf.sprintf("0x{0:x2}", szBuf[i]);
			   if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			   {
					   return       ret;
			   }
		   }
		ret = destBuf.sprintf("{0}", separator);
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

	// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf, and leaves sizeInfo
	// unchanged.
	return       tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
  }
}

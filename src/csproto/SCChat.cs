/*
 * Defines message structs that each turn their public fields into bytes and back through the TDR
 * read and write buffers. The byte[] overloads of pack and unpack check the caller's array, wrap
 * it in a buffer and call the buffer overloads. Those overloads put cutVer into range and then
 * write or read each field in declaration order, stopping at the first error.
 * CSNotifyLastWeekFriendRank holds two counted arrays of CSFriendLastWeekScore and packs and
 * unpacks each element through that struct's own buffer overloads, on the same shared buffer. pack
 * and unpack of a struct must keep the same field order, or a peer reading the bytes will assign
 * them to the wrong fields.
 */
namespace csproto
{
    using System;
    using tsf4g_tdr_csharp;
    
    
    //CSResGiveFriendEnergy
    public class CSResGiveFriendEnergy : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION set the range that cutVer is forced into. Every struct in
        /// this file sets both to 1, so each struct has a single byte layout.
        /// </summary>
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// The wire order is iResult as a signed 32-bit value, then ullAccGid as an unsigned 64-bit
        /// value, then dwGiveEnergyTime as an unsigned 32-bit value, the same order the fields are
        /// declared in.
        /// </summary>
        public int iResult;
        public UInt64 ullAccGid;
        public uint dwGiveEnergyTime;
    
        public CSResGiveFriendEnergy()
        {
        }
    
        
        /// <summary>
        /// Does no work and returns TDR_NO_ERROR. Fields keep their C# defaults of zero until set
        /// or unpacked.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Array entry point. It validates the array, packs through a TdrWriteBuf limited to size
        /// bytes, and on success hands back the buffer and the count of bytes written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array. For example, size 20
            // over a 16-byte array fails here before anything is written.
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    // size, not the array length, is the limit given to the write buffer, so a write past
    	    // size bytes is left for the buffer to report.
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            // The buffer and usedSize are set only when packing succeeds. On any error the
            // caller's usedSize keeps whatever value it had.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        /// <summary>
        /// Appends this struct's fields to destBuf at its current position. Because destBuf is
        /// passed by ref, a caller such as CSNotifyLastWeekFriendRank can chain several structs
        /// into one buffer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means "current". For example, 0 becomes 1, and 5 is above CURRVERSION
            // so it also becomes 1.
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            // After the clamp, cutVer must not fall below BASEVERSION, which keeps the layout
            // within the range this struct knows.
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Each write is checked on its own. The first failing write is returned at once, and
            // the fields before it stay in destBuf.
            ret = destBuf.writeInt32(iResult);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt64(ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(dwGiveEnergyTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        /// <summary>
        /// Array entry point for reading. It validates the array the same way pack does and decodes
        /// through a TdrReadBuf limited to size bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		// Unlike pack, usedSize is set whether or not unpacking succeeded, so after an error
    		// it shows how far reading got.
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Overwrites this object's fields in place, in the order pack wrote them. If a read fails
        /// partway, the earlier fields hold new values and the later ones keep their old ones.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Each read fills its field through ref and is checked before the next read, so a
            // short buffer stops at the first field it cannot supply.
            ret = srcBuf.readInt32(ref this.iResult);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt64(ref this.ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwGiveEnergyTime);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
    
    //CSReqChangeAcceptPresent
    public class CSReqChangeAcceptPresent : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// chAccepy is the only field, sent as a single signed byte through writeInt8 and readInt8.
        /// </summary>
        public sbyte chAccepy;
    
        public CSReqChangeAcceptPresent()
        {
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Same wrapper as the other structs: validate the array, pack through a TdrWriteBuf
        /// limited to size, and set usedSize only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // cutVer 0, or any value above 1, is treated as 1 before the version check.
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The whole encoded message is this single signed byte.
            ret = destBuf.writeInt8(chAccepy);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		// usedSize comes from the read buffer even when the read failed.
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Reads one signed byte into chAccepy. On error the field's value should not be relied
            // on.
            ret = srcBuf.readInt8(ref this.chAccepy);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
    
    //CSResChangeAcceptPresent
    public class CSResChangeAcceptPresent : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// Same single signed-byte layout as CSReqChangeAcceptPresent, so the bytes one packs can
        /// be unpacked by the other.
        /// </summary>
        public sbyte chAccepy;
    
        public CSResChangeAcceptPresent()
        {
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Validates the caller's array and size, packs, and on success returns the buffer and the
        /// bytes used.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Writes chAccepy as the sole signed byte of this message.
            ret = destBuf.writeInt8(chAccepy);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		// Set on success and on failure alike.
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Reads the single byte back into chAccepy.
            ret = srcBuf.readInt8(ref this.chAccepy);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
    
    //CSFriendLastWeekScore
    
    
    public class CSFriendLastWeekScore : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// Element type of both arrays in CSNotifyLastWeekFriendRank. Its order is ullAccGid
        /// (unsigned 64-bit) then iLastWeekScore (signed 32-bit), the reverse of the 64/32 order in
        /// CSResGiveFriendEnergy.
        /// </summary>
        public UInt64 ullAccGid;
        public int iLastWeekScore;
    
        public CSFriendLastWeekScore()
        {
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        /// <summary>
        /// Besides being called directly, this runs once for each array element, with the destBuf
        /// and already clamped cutVer of CSNotifyLastWeekFriendRank.pack, so its bytes follow the
        /// previous element with nothing in between.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The 64-bit id is written first. The unpack side reads it first too, and the two must
            // stay in step.
            ret = destBuf.writeUInt64(ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeInt32(iLastWeekScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        /// <summary>
        /// Runs once for each element that CSNotifyLastWeekFriendRank.unpack creates, reading from
        /// the shared srcBuf right after the previous element.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Reads the 64-bit id, then the 32-bit score, matching the pack order.
            ret = srcBuf.readUInt64(ref this.ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readInt32(ref this.iLastWeekScore);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
    
    //CSNotifyLastWeekFriendRank
    
    
    public class CSNotifyLastWeekFriendRank : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// wSingCount tells how many leading entries of astLastWeekSingScore are packed. It must be
        /// 200 or less and no more than the array's length.
        /// </summary>
        public ushort wSingCount;
        /// <summary>
        /// The constructor allocates 200 entries, but unpack replaces the array with one exactly
        /// wSingCount long.
        /// </summary>
        public CSFriendLastWeekScore[] astLastWeekSingScore;
        /// <summary>
        /// wRhythmCount plays the same role for astLastWeekRhythmScore, with the same limit of 200.
        /// </summary>
        public ushort wRhythmCount;
        public CSFriendLastWeekScore[] astLastWeekRhythmScore;
    
        /// <summary>
        /// Fills both arrays with 200 ready-made elements, so a caller can set entries and a count
        /// up to 200 and pack without allocating anything.
        /// </summary>
        public CSNotifyLastWeekFriendRank()
        {
            astLastWeekSingScore = new CSFriendLastWeekScore[200];
            for (int i = 0; i < 200; i++)
            {
                astLastWeekSingScore[i] = new CSFriendLastWeekScore();
            }
            astLastWeekRhythmScore = new CSFriendLastWeekScore[200];
            for (int i = 0; i < 200; i++)
            {
                astLastWeekRhythmScore[i] = new CSFriendLastWeekScore();
            }
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Validates the array and size, packs both counted lists, and on success returns the
        /// buffer and the bytes used.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The count goes on the wire before its elements, so the reader knows how many
            // elements follow. The count is written before the limit checks below run.
            ret = destBuf.writeUInt16(wSingCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Counts above 200 are refused. For example, 201 returns TDR_ERR_REFER_SURPASS_COUNT.
            if(200 < wSingCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Catches an array that is shorter than the count. For example, a 3-element array with
            // wSingCount 5 returns TDR_ERR_VAR_ARRAY_CONFLICT. This happens when an object from
            // unpack is reused with a larger count.
            if( astLastWeekSingScore.Length < wSingCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Only the first wSingCount entries are written. Entries past the count are ignored.
            for (int i = 0; i < wSingCount; i++)
            {
                ret = astLastWeekSingScore[i].pack(ref destBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The rhythm list follows right after the last sing element, with its own count and
            // the same checks.
            ret = destBuf.writeUInt16(wRhythmCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Same 200 limit as for the sing list.
            if(200 < wRhythmCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // An object unpacked with, say, wRhythmCount 2 has a 2-element array, so packing it
            // with a count of 3 fails here.
            if( astLastWeekRhythmScore.Length < wRhythmCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Each element appends to the same destBuf with the clamped cutVer. The first element
            // error ends the whole pack.
            for (int i = 0; i < wRhythmCount; i++)
            {
                ret = astLastWeekRhythmScore[i].pack(ref destBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
         
            return ret;
        }
            
        
        /// <summary>
        /// Validates the caller's array, decodes both lists, and sets usedSize even when decoding
        /// fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Reads the sing count straight into wSingCount, so the field changes even if the data
            // that follows is bad.
            ret = srcBuf.readUInt16(ref wSingCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // A count above 200 is rejected before any allocation, which keeps the array at most
            // 200 entries.
            if(200 < wSingCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Replaces the array with one exactly wSingCount long. A count of 0 gives an empty
            // array, and the 200-entry array from the constructor is dropped.
            astLastWeekSingScore = new CSFriendLastWeekScore[wSingCount];
            for (int i = 0; i < wSingCount; i++)
            {
                astLastWeekSingScore[i] = new CSFriendLastWeekScore();
            }
            // Elements are created first and then filled one by one. If an element fails, the
            // array keeps its full length, but the entries from the failed one onward are not
            // filled.
            for (int i = 0; i < wSingCount; i++)
            {
                ret = astLastWeekSingScore[i].unpack(ref srcBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The rhythm count is read only after every sing element has been consumed, which
            // follows the order pack wrote them in.
            ret = srcBuf.readUInt16(ref wRhythmCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            if(200 < wRhythmCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Like the sing list, the rhythm array is resized to exactly wRhythmCount before its
            // elements are read.
            astLastWeekRhythmScore = new CSFriendLastWeekScore[wRhythmCount];
            for (int i = 0; i < wRhythmCount; i++)
            {
                astLastWeekRhythmScore[i] = new CSFriendLastWeekScore();
            }
            // Each element reads its two fields from srcBuf in turn. The first failure returns,
            // leaving the sing list already replaced.
            for (int i = 0; i < wRhythmCount; i++)
            {
                ret = astLastWeekRhythmScore[i].unpack(ref srcBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
         
            return ret;
        }
    }
    
    //CSReqGlobalRank
    
    
    public class CSReqGlobalRank : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// chType is the only field, sent as one signed byte.
        /// </summary>
        public sbyte chType;
    
        public CSReqGlobalRank()
        {
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Validates the array and size, packs, and on success returns the buffer and the bytes
        /// used.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The whole message is this one signed byte.
            ret = destBuf.writeInt8(chType);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		// The read buffer's used size is returned whatever the outcome.
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // Reads the single byte into chType.
            ret = srcBuf.readInt8(ref this.chType);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
    
    //CSRankDataInfo
    
    
    public class CSRankDataInfo : tsf4g_tdr_csharp.IPackable, 
            tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// The wire order is ullAccGid (unsigned 64-bit), wLevel and wVipLevel (unsigned 16-bit
        /// each), chGender (signed 8-bit), then ullValue (unsigned 64-bit), which is also the
        /// declaration order.
        /// </summary>
        public UInt64 ullAccGid;
        public ushort wLevel;
        public ushort wVipLevel;
        public sbyte chGender;
        public UInt64 ullValue;
    
        public CSRankDataInfo()
        {
        }
    
        
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
    		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
     
        /// <summary>
        /// Validates the array and size, packs the five fields, and sets usedSize only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }	
    	    tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr() ;
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The five writes run in declaration order, and each one is checked before the next.
            ret = destBuf.writeUInt64(ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(wLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(wVipLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // chGender is written as one signed byte, between the two 16-bit levels and the final
            // 64-bit value.
            ret = destBuf.writeInt8(chGender);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt64(ullValue);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
            
        
        /// <summary>
        /// Validates the array, reads the five fields, and sets usedSize even on failure.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
    		
    	    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
    	    
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
    		usedSize = srcBuf.getUsedSize();
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if ( 0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION ;
            }
                
            if( BASEVERSION > cutVer )
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
            }
          
            // The reads mirror the pack order. Reordering either side alone would, for example,
            // read wLevel's bytes into part of ullAccGid.
            ret = srcBuf.readUInt64(ref this.ullAccGid);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wVipLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readInt8(ref this.chGender);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // ullValue is the last field read. A buffer that ends early fails here, with the first
            // four fields already overwritten.
            ret = srcBuf.readUInt64(ref this.ullValue);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
         
            return ret;
        }
    }
}

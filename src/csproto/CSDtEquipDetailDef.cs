/*
 * Describes equipment detail as three alternative records chosen by a numeric selector. The first
 * holds a UInt32 dwExpTime, the second a UInt16 wCount, and the third a UInt32, a UInt16 and a
 * byte. Each record packs and unpacks its fields in declaration order through TdrWriteBuf and
 * TdrReadBuf, after clamping the requested version. CSEquipDetail keeps one slot per record and
 * routes construct, pack and unpack through select, which maps selector 1, 2 or 3 to a slot and
 * creates that record on first use. The selector itself is not stored or written, so the same
 * value must be supplied when packing and when unpacking.
 */
namespace csproto
{
    /// <summary>
    /// Selected in CSEquipDetail by selector 1; it packs to one UInt32.
    /// </summary>
    public class CSDurEquipData: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public uint dwExpTime;
        public CSDurEquipData()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Always succeeds; dwExpTime keeps its current value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        /// <summary>
        /// The array must be non-null and non-empty, and size may not exceed its length. buffer and
        /// usedSize are replaced only when packing returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) ||(0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            // Version handling: 0 or anything above CURRVERSION becomes CURRVERSION, so a caller
            // passing 3 packs exactly as with 1.
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            ret = destBuf.writeUInt32(dwExpTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            return ret;
        }
    
        /// <summary>
        /// Validates the array the same way as pack, then reports the read count through usedSize
        /// even when the inner unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) ||  (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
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
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // The value is read into the field in place, so a caller reusing one instance sees it
            // overwritten on each successful unpack.
            ret = srcBuf.readUInt32(ref dwExpTime);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            return ret;
        }
    }
    
    /// <summary>
    /// Selected in CSEquipDetail by selector 2; wCount is a UInt16, so it holds 0 to 65535 and
    /// nothing wider can be packed without changing the field type and both calls that move it.
    /// </summary>
    public class CSPerEquipData: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ushort wCount;
        public CSPerEquipData()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) ||(0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // writeUInt16 must stay paired with readUInt16 in unpack; a width mismatch would shift
            // every byte that follows it in an enclosing message.
            ret = destBuf.writeUInt16(wCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) ||  (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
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
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // Reads exactly the two bytes of a UInt16, matching the single write in pack.
            ret = srcBuf.readUInt16(ref wCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            return ret;
        }
    }
    
    /// <summary>
    /// Selected in CSEquipDetail by selector 3. Its fields go out as a UInt32, a UInt16 and a UInt8
    /// in that order, with no length prefix written by this class.
    /// </summary>
    public class CSGodEquipData: tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public uint dwExp;
        public ushort wLevel;
        public byte bStep;
        public CSGodEquipData()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer) ||(0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // Stops at the first failed write. Fields already written stay in destBuf, because
            // this method does not undo them.
            ret = destBuf.writeUInt32(dwExp);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(wLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = destBuf.writeUInt8(bStep);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) ||  (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        
            usedSize = srcBuf.getUsedSize();
        
            return ret;
        }
    
        /// <summary>
        /// Version is clamped exactly as in pack, so a cutVer of 0 reads the full current field
        /// list.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // If readUInt16 or readUInt8 fails, dwExp already holds the newly read value while the
            // later fields are left unread.
            ret = srcBuf.readUInt32(ref dwExp);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref wLevel);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            ret = srcBuf.readUInt8(ref bStep);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        
            return ret;
        }
    }
    
    /// <summary>
    /// Has no wire fields of its own. Every operation takes a selector that picks exactly one of
    /// the three slots, and slots that were never selected stay null.
    /// </summary>
    public class CSEquipDetail
    {
        public CSDurEquipData stDurEquip;
        public CSPerEquipData stPerEquip;
        public CSGodEquipData stGodEquip;
        public CSEquipDetail()
        {
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Selector 1 maps to stDurEquip, 2 to stPerEquip and 3 to stGodEquip; sel - 1 turns the
        /// 1-based selector into the switch index. A missing slot is created on demand, so
        /// construct and pack allocate it too. A selector outside 1..3, such as 0 or 4, returns
        /// null and creates nothing.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
            long sel = selector;
            if (1 <= sel && 3 >= sel)
            {
                switch (sel - 1)
                {
                case 0:
                    if (null == stDurEquip)
                    {
                        stDurEquip = new CSDurEquipData();
                    }
                    return stDurEquip;
                case 1:
                    if (null == stPerEquip)
                    {
                        stPerEquip = new CSPerEquipData();
                    }
                    return stPerEquip;
                case 2:
                    if (null == stGodEquip)
                    {
                        stGodEquip = new CSGodEquipData();
                    }
                    return stGodEquip;
                }
            }
            return null;
        }
        
        /// <summary>
        /// When select returns null the result is still TDR_NO_ERROR, so an unknown selector is not
        /// reported as an error here.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            tsf4g_csharp_interface x = select(selector);
            if (null != x)
                return x.construct();
        
            return ret;
        }
        
        /// <summary>
        /// On success buffer and usedSize are updated from destBuf; on any error they are left as
        /// passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
            
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
        
            return ret;
        }
    
        /// <summary>
        /// The version is clamped here and again inside the chosen record's pack, which receives
        /// the already-clamped value. With selector 4, nothing is written and the result is still
        /// TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            // On a fresh instance, selector 2 creates a CSPerEquipData whose wCount is 0 and packs
            // that zero.
            tsf4g_csharp_interface x = select(selector);
            if (null != x)
                return x.pack(ref destBuf, cutVer);
            
            return ret;
        }
    
        /// <summary>
        /// usedSize is copied from srcBuf even when unpacking fails or the selector matches no
        /// slot.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
        
            return ret;
        }
    
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            //检查数据定义的合法性
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            
            //如果小于最小版本并且小于cutVer
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            // The selected slot is filled in place, and created first if it was null; slots for
            // other selectors keep whatever they held before.
            tsf4g_csharp_interface x = select(selector);
            if (null != x)
                return x.unpack(ref srcBuf, cutVer);
        
            return ret;
        }
    }
}

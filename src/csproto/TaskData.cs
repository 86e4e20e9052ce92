/*
 * Defines task-related messages in the csproto namespace, each turned into and rebuilt from bytes
 * through the tsf4g_tdr_csharp write and read buffers. Every packable class has the same two
 * layers: a byte[] overload checks the caller's buffer and wraps it, then a buffer overload
 * normalizes cutVer and writes or reads fields in a fixed order. A nested object is written by
 * calling its own buffer overload on the same buffer, so the bytes run on with no gaps between
 * objects. CSTaskData is the largest record, and CSResGetTaskData carries one. CSSingleTaskData
 * picks one of four task records by a selector that it never writes to the buffer itself.
 */
namespace csproto
{
	/// <summary>
	/// Wrapper message whose wire form is exactly the bytes of its single nested stData record.
	/// </summary>
	public class CSSkillAttrTaskData : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Created with the object, so pack and unpack never meet a null stData.
		/// </summary>
		public CSTaskCommonData stData = new CSTaskCommonData();
		public CSSkillAttrTaskData()
		{
		}

		/// <summary>
		/// With both constants equal to 1, every cutVer passed in ends up as 1 after normalization.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Reports success without changing any field; the object's state comes from field
		/// initializers and the constructor.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Byte-array entry point: it checks the arguments, wraps the array in a TdrWriteBuf
		/// limited to size bytes, and writes through the buffer overload.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// size may equal the array length but not exceed it: an 8-byte array with size 8
			// passes, size 9 returns TDR_ERR_INVALID_BUFFER_PARAMETER. A null or empty array is
			// rejected the same way.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			// buffer and usedSize are assigned only on success, so a failed pack leaves the
			// caller's usedSize unchanged.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Writes into a buffer that may already hold earlier data, which lets an enclosing message
		/// chain several records into one stream.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			// cutVer 0 means latest, and a value above CURRVERSION is lowered to it: 0 becomes 1,
			// and 7 becomes 1.
			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			// After the clamp, this fails only if BASEVERSION is above the normalized cutVer.
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The normalized cutVer is passed down, so the nested record sees the same version.
			iRet = stData.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}

		/// <summary>
		/// Mirror of the byte-array pack: the same argument check, then reading through a
		/// TdrReadBuf limited to size bytes.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

			// usedSize is set whether or not unpack succeeded, so on failure it shows how far the
			// reader got.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// Reads fields in the same order pack writes them; any error returns at once, and fields
		/// read before it keep their new values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = stData.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Union-like holder: the selector says which of the four members is active. The selector is
	/// not written to the buffer, so the reader must get the same value another way to unpack the
	/// right member.
	/// </summary>
	public class CSSingleTaskData
	{
		/// <summary>
		/// Stays null until select is called with selector 1; the other three members work the same
		/// way with selectors 2, 3 and 4.
		/// </summary>
		public CSDailyTaskData stDaily;

		public CSAwardTaskData stAward;

		public CSMainTaskData stMain;

		public CSSkillAttrTaskData stSkillAttr;

		public CSSingleTaskData()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Returns the member for the selector, creating it on first use so the caller always gets
		/// a usable object. Members made by earlier calls stay, so more than one can be non-null at
		/// once.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			long selectorValue = (long)selector;

			// Selectors outside 1 to 4, such as 0 or 5, skip the switch and fall through to return
			// null.
			if (selectorValue >= 1 && selectorValue <= 4)
			{
				switch (selectorValue)
				{
					case 1:
						{
							if (null == this.stDaily)
								this.stDaily = new CSDailyTaskData();
							return this.stDaily;
						}
					case 2:
						{
							if (null == this.stAward)
								this.stAward = new CSAwardTaskData();
							return this.stAward;
						}
					case 3:
						{
							if (null == this.stMain)
								this.stMain = new CSMainTaskData();
							return this.stMain;
						}
					case 4:
						{
							if (null == this.stSkillAttr)
								this.stSkillAttr = new CSSkillAttrTaskData();
							return this.stSkillAttr;
						}
				}
			}

			// For an unknown selector, construct, pack and unpack below see this null and report
			// TDR_NO_ERROR without reading or writing anything.
			return null;
		}
		/// <summary>
		/// Calls construct on the selected member, creating it if needed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface pUnion = this.select(selector);

			if (null != pUnion)
			{
				return pUnion.construct();
			}

			return iRet;
		}
		/// <summary>
		/// Same argument check and wrapping as the single-record classes, with the selector passed
		/// on unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{

				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}


			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		/// <summary>
		/// The version is normalized here and again inside the member's own pack; both use the same
		/// rules, so the result is the same.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{

				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{

				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface pUnion = this.select(selector);

			if (null != pUnion)
			{
				// Only the selected member's bytes are written: selector 2 writes a
				// CSAwardTaskData and nothing before it.
				return pUnion.pack(ref destBuf, cutVer);
			}

			return iRet;
		}
		/// <summary>
		/// usedSize is reported even on failure, as in the other unpack wrappers.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{

				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}
		/// <summary>
		/// Reading with a selector other than the one used for packing would read the bytes as the
		/// wrong record type.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{

				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{

				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// select may create a fresh member here, which unpack then fills from the buffer.
			tsf4g_csharp_interface pUnion = this.select(selector);

			if (null != pUnion)
			{
				return pUnion.unpack(ref srcBuf, cutVer);
			}

			return iRet;
		}
	}

	/// <summary>
	/// Full task record: three variable-length arrays, each with a one-byte count before it, an
	/// optional award record, and two ushort totals.
	/// </summary>
	public class CSTaskData : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// The largest daily count that pack and unpack accept. The count byte could hold up to
		/// 255.
		/// </summary>
		public const int CS_MAX_DAILY_TASK = 3;

		/// <summary>
		/// Number of astDailyTask entries that are written or read. Entries past this count are
		/// ignored by pack.
		/// </summary>
		public byte bDailyTaskCnt;
		public CSDailyTaskData[] astDailyTask;

		public byte bAwardTaskCnt;
		/// <summary>
		/// Written and read only when bAwardTaskCnt is exactly 1. For any other count the object
		/// stays as it was, including after unpack.
		/// </summary>
		public CSAwardTaskData stAwardTask = new CSAwardTaskData();

		/// <summary>
		/// The byte count can reach 255, so values from 201 to 255 are possible but are rejected.
		/// </summary>
		public const int CS_MAIN_TASK_MAX = 200;

		public byte bMainTaskCnt;
		public CSMainTaskData[] astMainTask;

		/// <summary>
		/// These two ushorts come between the main tasks and the skill-attribute count on the wire.
		/// </summary>
		public ushort wFinishedAwardTask;

		public ushort wFinishedDailyTask;
		/// <summary>
		/// Upper bound for bSkillAttrTaskCnt; a count of 10 is rejected.
		/// </summary>
		public const int CS_SKILLATTR_TASK_CNT = 9;

		public byte bSkillAttrTaskCnt;
		public CSSkillAttrTaskData[] astSkillAttrTask;

		/// <summary>
		/// Each array starts at its full maximum size, 3, 200 and 9 entries, all with objects, so a
		/// count up to the maximum can be packed without allocating more.
		/// </summary>
		public CSTaskData()
		{
			astDailyTask = new CSDailyTaskData[CS_MAX_DAILY_TASK];
			for (int i = 0; i < CS_MAX_DAILY_TASK; ++i)
			{
				astDailyTask[i] = new CSDailyTaskData();
			}

			astMainTask = new CSMainTaskData[CS_MAIN_TASK_MAX];
			for (int i = 0; i < CS_MAIN_TASK_MAX; ++i)
			{
				astMainTask[i] = new CSMainTaskData();
			}

			astSkillAttrTask = new CSSkillAttrTaskData[CS_SKILLATTR_TASK_CNT];
			for (int i = 0; i < CS_SKILLATTR_TASK_CNT; ++i)
			{
				astSkillAttrTask[i] = new CSSkillAttrTaskData();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Wire order: daily count and entries, award count and optional award, main count and
		/// entries, two ushorts, then the skill-attribute count and entries. unpack must keep this
		/// same order.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count byte is written before the count is checked, so when the check fails that
			// byte is already in destBuf.
			iRet = destBuf.writeUInt8(bDailyTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				// A count of 4 is above CS_MAX_DAILY_TASK (3) and fails with
				// TDR_ERR_REFER_SURPASS_COUNT.
				if (CS_MAX_DAILY_TASK < bDailyTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// Needed because unpack shrinks the array to the count it read. After unpacking 2
				// daily tasks, setting bDailyTaskCnt to 3 and packing gives
				// TDR_ERR_VAR_ARRAY_CONFLICT.
				if (astDailyTask.Length < bDailyTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				for (int j = 0; j < (int)bDailyTaskCnt; ++j)
				{
					iRet = astDailyTask[j].pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			iRet = destBuf.writeUInt8(bAwardTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// A count of 0 or 2 writes only the count byte, and the award record is left out.
			if (1 == bAwardTaskCnt)
			{
				iRet = stAwardTask.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			iRet = destBuf.writeUInt8(bMainTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				// A bMainTaskCnt of 201 is still a valid byte but is rejected here before any
				// entry is written.
				if (CS_MAIN_TASK_MAX < bMainTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				if (astMainTask.Length < bMainTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Each entry appends its own bytes directly after the one before it. Failing
				// partway leaves the earlier entries in destBuf.
				for (int j = 0; j < (int)bMainTaskCnt; ++j)
				{
					iRet = astMainTask[j].pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			// Two ushorts, written as 16-bit values, between the main tasks and the
			// skill-attribute block.
			iRet = destBuf.writeUInt16(wFinishedAwardTask);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16(wFinishedDailyTask);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bSkillAttrTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				// The same three-step check as the other arrays: the count limit, then the array
				// length, then the entries.
				if (CS_SKILLATTR_TASK_CNT < bSkillAttrTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				if (astSkillAttrTask.Length < bSkillAttrTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				for (int j = 0; j < (int)bSkillAttrTaskCnt; ++j)
				{
					iRet = astSkillAttrTask[j].pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		/// <summary>
		/// Reads into this object's fields in place. An early error leaves some fields updated and
		/// others as they were.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is stored in the field before the limit check, so a rejected value such as
			// 5 stays in bDailyTaskCnt.
			iRet = srcBuf.readUInt8(ref bDailyTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				if (CS_MAX_DAILY_TASK < bDailyTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// The array is replaced by one sized exactly to the count, so a count of 0 leaves
				// an empty array. The constructor's 3-slot array is discarded.
				astDailyTask = new CSDailyTaskData[bDailyTaskCnt];
				for (int i = 0; i < bDailyTaskCnt; ++i)
				{
					astDailyTask[i] = new CSDailyTaskData();
				}

				for (int j = 0; j < bDailyTaskCnt; ++j)
				{
					iRet = astDailyTask[j].unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			iRet = srcBuf.readUInt8(ref bAwardTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Only a count of 1 reads a nested award record. Any other value leaves stAwardTask
			// holding what it held before.
			if (1 == bAwardTaskCnt)
			{
				iRet = stAwardTask.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			iRet = srcBuf.readUInt8(ref bMainTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				if (CS_MAIN_TASK_MAX < bMainTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// Shrinks astMainTask from the constructor's 200 slots to the count read, so later
				// packs are limited by this new length.
				astMainTask = new CSMainTaskData[bMainTaskCnt];
				for (int i = 0; i < bMainTaskCnt; ++i)
				{
					astMainTask[i] = new CSMainTaskData();
				}

				for (int j = 0; j < bMainTaskCnt; ++j)
				{
					iRet = astMainTask[j].unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			iRet = srcBuf.readUInt16(ref wFinishedAwardTask);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt16(ref wFinishedDailyTask);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bSkillAttrTaskCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			{
				if (CS_SKILLATTR_TASK_CNT < bSkillAttrTaskCnt)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// New objects are created before reading, so entries are not carried over from a
				// previous unpack.
				astSkillAttrTask = new CSSkillAttrTaskData[bSkillAttrTaskCnt];
				for (int i = 0; i < bSkillAttrTaskCnt; ++i)
				{
					astSkillAttrTask[i] = new CSSkillAttrTaskData();
				}

				for (int j = 0; j < bSkillAttrTaskCnt; ++j)
				{
					iRet = astSkillAttrTask[j].unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			return iRet;
		}
	}

	/// <summary>
	/// Request message holding a single byte, bReserved, written and read as an 8-bit value.
	/// </summary>
	public class CSReqGetTaskData : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public byte bReserved;
		public CSReqGetTaskData()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The whole body is this one byte, so a successful pack reports usedSize 1.
			iRet = destBuf.writeUInt8(bReserved);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt8(ref bReserved);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Response message whose body is exactly the bytes of one CSTaskData.
	/// </summary>
	public class CSResGetTaskData : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Created with the message, so its own constructor allocates the full task arrays up
		/// front.
		/// </summary>
		public CSTaskData stTaskData = new CSTaskData();
		public CSResGetTaskData()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The normalized cutVer is passed on to CSTaskData, which normalizes it again with the
			// same constants.
			iRet = stTaskData.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// On success stTaskData holds arrays sized to the counts that were read, not to their
			// maximums.
			iRet = stTaskData.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Request message holding one 32-bit signed task ID.
	/// </summary>
	public class CSReqRefreshAwardTask : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		public int iTaskID;
		public CSReqRefreshAwardTask()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = (tsf4g_tdr_csharp.TdrError.ErrorType)tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iTaskID is written as a 32-bit signed value, so a successful pack reports usedSize
			// 4.
			iRet = destBuf.writeInt32(iTaskID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;



			if ((uint)0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// A buffer shorter than 4 bytes makes this read fail, and the error is passed back to
			// the caller.
			iRet = srcBuf.readInt32(ref iTaskID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		}
	}
}

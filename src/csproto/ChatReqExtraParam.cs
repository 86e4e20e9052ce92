/*
 * Holds one optional parameter block per chat kind and serializes whichever block a
 * caller-supplied selector picks. select maps selectors 1 to 4 onto the four member objects. It
 * creates each block lazily on first use and returns null for any other value. construct, pack and
 * unpack all route through select. No selector is written to the wire, so the reader must pass the
 * same selector the writer used; in CSReqChat that is the chat type byte.
 */
using System;


using tsf4g_tdr_csharp;

using csproto;

namespace csproto
{
public class ChatReqExtraParam
{
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		public WhisperChatReqExtraParam stWhisperExtra;
		public RoomChatReqExtraParam stRoomExtra;
		public NearbyChatReqExtraParam stNearbyExtra;
		public PayChatReqExtraParam stPayExtra;


		 
		/// <summary>
		/// Selector 1 returns stWhisperExtra, 2 stRoomExtra, 3 stNearbyExtra and 4 stPayExtra; the
		/// switch index is the selector minus one. Blocks created here stay in their fields, so
		/// later calls with the same selector reuse them.
		/// </summary>
		public tsf4g_csharp_interface select(  long selector )
		{

			long selector_inner = selector;
			if (selector_inner >= 1 && selector_inner <= 4)
			{
				switch((int)(selector_inner - 1 ))
				{
					case 0:
						if (stWhisperExtra == null)
							stWhisperExtra = new WhisperChatReqExtraParam();
						return stWhisperExtra;
					case 1:
						if (stRoomExtra == null)
							stRoomExtra = new RoomChatReqExtraParam();
						return stRoomExtra;
					case 2:
						if (stNearbyExtra == null)
							stNearbyExtra = new NearbyChatReqExtraParam();
						return stNearbyExtra;
					case 3:
						if (stPayExtra == null)
							stPayExtra = new PayChatReqExtraParam();
						return stPayExtra;
				}
			}

			return null;
		}

		/// <summary>
		/// An unknown selector is not an error: nothing is constructed and success is returned.
		/// </summary>
		public TdrError.ErrorType construct( long selector)
		{

			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface da = select(selector);

			if (da != null)
			{
				return da.construct();
			}

			return terr;
		}
		

		public TdrError.ErrorType pack( long selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{

			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

			TdrError.ErrorType terr = pack(selector, ref destBuf, cutVer);

			if (terr == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack( long selector, ref TdrWriteBuf destBuf , uint cutVer)
		{
			// Uses the same cutVer normalization as the member types, applied before select so the
			// chosen block receives a checked version.
			if (cutVer == 0 || cutVer > CURRVERSION)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface da = select(selector);

			// With a selector outside 1 to 4, nothing is written and success is returned, so the
			// packed message has no extra block.
			if (da != null)
			{
				return da.pack(ref destBuf, cutVer);
			}

			return terr;
		}

		public TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{

			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType terr = unpack(selector, ref srcBuf, cutVer);

			// usedSize is set even on failure.
			usedSize = srcBuf.getUsedSize();

			return terr;
		}

		public TdrError.ErrorType unpack( long selector, ref TdrReadBuf srcBuf , uint cutVer)
		{
			
			if (cutVer == 0 || cutVer > CURRVERSION)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface da = select(selector);

			// Unknown selectors consume no bytes, so the data that follows is read as if the block
			// were absent.
			if (da != null)
			{
				return da.unpack(ref srcBuf, cutVer);
			}

			return terr;
		}
}
}

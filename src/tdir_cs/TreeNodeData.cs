/*
 * Each operation compares the selector with the two child types. It creates the matching member if
 * that member is null, then hands the call to it. A selector that matches neither returns no error
 * and writes or reads no bytes. The caller supplies the selector, and TreeNodeEntry passes its
 * wNodeType. Only the member picked by a call is touched, and the other keeps whatever it held.
 * Versions run from 1 to 7.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs
{
	/// <summary>
	/// A directory tree node, selected by its node type: ChildType_Category gives stCategory,
	/// ChildType_Leaf gives stLeaf. Any other selector carries nothing.
	/// </summary>
	public class TreeNodeData
	{
		/// <summary>
		/// Null until a call with the category selector creates it.
		/// </summary>
		public CategoryEntry stCategory;
		public LeafEntry stLeaf;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 7;

		public TdrError.ErrorType construct(long selector)
		{
			if ((long)TDirChildType.ChildType_Category == selector)
			{
				if (null == stCategory) stCategory = new CategoryEntry();
				return stCategory.construct();
			}
			if ((long)TDirChildType.ChildType_Leaf == selector)
			{
				if (null == stLeaf) stLeaf = new LeafEntry();
				return stLeaf.construct();
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			if ((long)TDirChildType.ChildType_Category == selector)
			{
				// Packing a member that was never set sends a freshly built default entry.
				if (null == stCategory) stCategory = new CategoryEntry();
				return stCategory.pack(ref destBuf, cutVer);
			}
			if ((long)TDirChildType.ChildType_Leaf == selector)
			{
				if (null == stLeaf) stLeaf = new LeafEntry();
				return stLeaf.pack(ref destBuf, cutVer);
			}
			// Nothing is written, so on the wire the node is only its type.
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			if ((long)TDirChildType.ChildType_Category == selector)
			{
				if (null == stCategory) stCategory = new CategoryEntry();
				return stCategory.unpack(ref srcBuf, cutVer);
			}
			if ((long)TDirChildType.ChildType_Leaf == selector)
			{
				if (null == stLeaf) stLeaf = new LeafEntry();
				return stLeaf.unpack(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian runs before the version check, whichever selector is given.
			srcBuf.disableEndian();
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			if ((long)TDirChildType.ChildType_Category == selector)
			{
				if (null == stCategory) stCategory = new CategoryEntry();
				return stCategory.load(ref srcBuf, cutVer);
			}
			if ((long)TDirChildType.ChildType_Leaf == selector)
			{
				if (null == stLeaf) stLeaf = new LeafEntry();
				return stLeaf.load(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType visualize(long selector, ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// Unlike pack and the read methods, visualize never creates a member, so a null member
			// prints nothing.
			if ((long)TDirChildType.ChildType_Category == selector && null != stCategory)
			{
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stCategory]", true);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
				return stCategory.visualize(ref destBuf, 0 > indent ? indent : indent + 1, separator);
			}
			if ((long)TDirChildType.ChildType_Leaf == selector && null != stLeaf)
			{
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stLeaf]", true);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
				return stLeaf.visualize(ref destBuf, 0 > indent ? indent : indent + 1, separator);
			}
			return iRet;
		}
	}
}

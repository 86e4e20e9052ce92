using System.IO; 
namespace SevenZip 
{ 
    /// <summary>
    /// A size of -1 means unknown, so code reading these values must not treat them as byte counts
    /// without checking.
    /// </summary>
    public interface ICodeProgress 
    { 
        /// <summary> 
        /// Callback progress. 
        /// </summary> 
        /// <param name="inSize"> 
        /// Input size. -1 if unknown. 
        /// </param> 
        /// <param name="outSize"> 
        /// Output size. -1 if unknown. 
        /// </param> 
        void SetProgress(long inSize, long outSize); 
    }; 
    
    /// <summary>
    /// inSize and outSize may be -1 when unknown. progress is a callback reference taken with the
    /// streams.
    /// </summary>
    public interface ICoder 
    { 
        /// <summary> 
        /// Codes streams. 
        /// </summary> 
        /// <param name="inStream"> 
        /// input Stream. 
        /// </param> 
        /// <param name="outStream"> 
        /// output Stream. 
        /// </param> 
        /// <param name="inSize"> 
        /// input Size. -1 if unknown.  
        /// </param> 
        /// <param name="outSize"> 
        /// output Size. -1 if unknown.  
        /// </param> 
        /// <param name="progress"> 
        /// callback progress reference. 
        /// </param> 
        void Code(Stream inStream, Stream outStream, 
            long inSize, long outSize, ICodeProgress progress); 
    }; 
    
    /// <summary>
    /// Takes the raw property bytes as a single array.
    /// </summary>
    public interface ISetDecoderProperties 
    { 
        void SetDecoderProperties(byte[] properties); 
    } 
    
    public interface IWriteCoderProperties 
    { 
        void WriteCoderProperties(System.IO.Stream outStream); 
    } 
    
    /// <summary>
    /// DefaultProp is 0 and the rest count up by one in order. The values index coder settings, so
    /// new IDs go at the end.
    /// </summary>
    public enum CoderPropID
    {
        DefaultProp = 0,
        DictionarySize,
        UsedMemorySize,
        Order,
        BlockSize,
        PosStateBits,
        LitContextBits,
        LitPosBits,
        NumFastBytes,
        MatchFinder,
        MatchFinderCycles,
        NumPasses,
        Algorithm,
        NumThreads,
        EndMarker
    }
    
    public interface ISetCoderProperties 
    { 
        /// <summary>
        /// propIDs and properties are parallel arrays; entry i of one pairs with entry i of the
        /// other.
        /// </summary>
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties); 
    } 
} 

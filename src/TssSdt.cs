/// <summary>
/// Keeps numeric values in memory only in masked form. Each slot class holds a ring buffer of
/// XOR-masked copies. SetValue draws a fresh key from TssSdtDataTypeFactory, moves the ring index
/// forward by one with wraparound, and stores v ^ key there. GetValue reads the current entry and
/// XORs it back. Float and double slots use a byte key through the factory's XOR helpers. The
/// wrappers TssSdtInt, TssSdtUlong and TssSdtDouble hide a slot behind implicit conversions and
/// ++/--, create it lazily, and return a new wrapper, with its own slot, on every conversion or
/// step.
/// </summary>
public class TssSdtIntSlot
{
    /// <summary>
    /// Only the entry at m_index holds the live value. Older entries keep stale values masked with
    /// keys that have since been discarded.
    /// </summary>
    int[] m_value;
    /// <summary>
    /// This key decodes only the current entry, since each write replaces it.
    /// </summary>
    int m_xor_key;
    int m_index;

    public TssSdtIntSlot()
    {
        m_value = new int[TssSdtDataTypeFactory.GetValueArraySize()];
        // The random start is reduced modulo the buffer length to stay in range. GetValueArraySize
        // must be positive, because a zero length makes this modulo throw.
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    /// <summary>
    /// The old slot, which may be null, goes to CollectSlot, which does nothing here. A brand-new
    /// slot is always returned.
    /// </summary>
    public static TssSdtIntSlot NewSlot(TssSdtIntSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtIntSlot();
    }
    static void CollectSlot(TssSdtIntSlot slot)
    {

    }
    /// <summary>
    /// The key is drawn first so the stored entry and m_xor_key always match. With length 3 and
    /// m_index 2, the next index is 3, which equals the length, so it wraps to 0 and the value
    /// lands in entry 0.
    /// </summary>
    public void SetValue(int v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetIntXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        m_value[index] = (v ^ m_xor_key);
        m_index = index;
    }
    /// <summary>
    /// Before any SetValue the entry and the key are both 0, so this returns 0.
    /// </summary>
    public int GetValue()
    {
        int v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}



/// <summary>
/// Lets an int be stored and read through a slot. The value is exposed only through conversions,
/// ToString and ++/--.
/// </summary>
public class TssSdtInt
{
    TssSdtIntSlot m_slot;
    /// <summary>
    /// Creates the slot eagerly, whereas a wrapper made with new gets one lazily on first access.
    /// </summary>
    public static TssSdtInt NewTssSdtInt()
    {
        TssSdtInt t = new TssSdtInt();
        t.m_slot = TssSdtIntSlot.NewSlot(null);
        return t;
    }
    /// <summary>
    /// A missing slot is created on first read, so an unset wrapper reads 0.
    /// </summary>
    int GetValue()
    {
        if (m_slot == null)
        {
            m_slot = TssSdtIntSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    void SetValue(int v)
    {
        if (m_slot == null)
        {
            m_slot = TssSdtIntSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override string ToString()
    {
        return string.Format("{0}", GetValue());
    }
    /// <summary>
    /// A null wrapper converts to 0 instead of throwing.
    /// </summary>
    public static implicit operator int(TssSdtInt v)
    {
        if (v == null)
        {
            return 0;
        }
        return v.GetValue();
    }
    /// <summary>
    /// Each assignment from an int builds a new wrapper and slot, rather than updating an existing
    /// one.
    /// </summary>
    public static implicit operator TssSdtInt(int v)
    {
        TssSdtInt t = new TssSdtInt();
        t.SetValue(v);
        return t;
    }
    /// <summary>
    /// Returns a new wrapper and leaves the operand's slot untouched. A null operand yields 0, not
    /// 1.
    /// </summary>
    public static TssSdtInt operator ++(TssSdtInt v)
    {
        TssSdtInt t = new TssSdtInt();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            int tmp = v.GetValue();
            // In the default unchecked context, int.MaxValue + 1 wraps to int.MinValue.
            tmp += 1;
            t.SetValue(tmp);
        }
        return t;
    }
    /// <summary>
    /// Mirrors ++. A null operand yields 0, not -1.
    /// </summary>
    public static TssSdtInt operator --(TssSdtInt v)
    {
        TssSdtInt t = new TssSdtInt();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            int tmp = v.GetValue();
            tmp -= 1;
            t.SetValue(tmp);
        }
        return t;
    }
}




/// <summary>
/// Uses the same ring-and-XOR scheme as TssSdtIntSlot, with a key from GetUintXORKey.
/// </summary>
public class TssSdtUintSlot
{
    uint[] m_value;
    uint m_xor_key;
    int m_index;

    public TssSdtUintSlot()
    {
        m_value = new uint[TssSdtDataTypeFactory.GetValueArraySize()];
        // The modulo keeps the random start within the buffer.
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtUintSlot NewSlot(TssSdtUintSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtUintSlot();
    }
    static void CollectSlot(TssSdtUintSlot slot)
    {

    }
    /// <summary>
    /// The index advances with wraparound before the masked write, as in the int slot.
    /// </summary>
    public void SetValue(uint v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetUintXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        m_value[index] = (v ^ m_xor_key);
        m_index = index;
    }
    public uint GetValue()
    {
        uint v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}





/// <summary>
/// Uses the same scheme with 64-bit values and a key from GetLongXORKey.
/// </summary>
public class TssSdtLongSlot
{
    long[] m_value;
    long m_xor_key;
    int m_index;

    public TssSdtLongSlot()
    {
        m_value = new long[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtLongSlot NewSlot(TssSdtLongSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtLongSlot();
    }
    static void CollectSlot(TssSdtLongSlot slot)
    {

    }
    public void SetValue(long v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetLongXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        m_value[index] = (v ^ m_xor_key);
        m_index = index;
    }
    public long GetValue()
    {
        long v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}




/// <summary>
/// Uses the same scheme with a key from GetUlongXORKey. This is the slot behind TssSdtUlong.
/// </summary>
public class TssSdtUlongSlot
{
    ulong[] m_value;
    ulong m_xor_key;
    int m_index;

    public TssSdtUlongSlot()
    {
        m_value = new ulong[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtUlongSlot NewSlot(TssSdtUlongSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtUlongSlot();
    }
    static void CollectSlot(TssSdtUlongSlot slot)
    {

    }
    public void SetValue(ulong v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetUlongXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        m_value[index] = (v ^ m_xor_key);
        m_index = index;
    }
    public ulong GetValue()
    {
        ulong v = m_value[m_index];
        v = v ^ m_xor_key;
        return v;
    }
}



/// <summary>
/// Wraps ulong values in a TssSdtUlongSlot and mirrors TssSdtInt, including lazy slot creation and
/// a new wrapper on every conversion.
/// </summary>
public class TssSdtUlong
{
    TssSdtUlongSlot m_slot;
    public static TssSdtUlong NewTssSdtUlong()
    {
        TssSdtUlong t = new TssSdtUlong();
        t.m_slot = TssSdtUlongSlot.NewSlot(null);
        return t;
    }
    ulong GetValue()
    {
        if (m_slot == null)
        {
            m_slot = TssSdtUlongSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    void SetValue(ulong v)
    {
        if (m_slot == null)
        {
            m_slot = TssSdtUlongSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override string ToString()
    {
        return string.Format("{0}", GetValue());
    }
    /// <summary>
    /// A null wrapper converts to 0.
    /// </summary>
    public static implicit operator ulong(TssSdtUlong v)
    {
        if (v == null)
        {
            return 0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtUlong(ulong v)
    {
        TssSdtUlong t = new TssSdtUlong();
        t.SetValue(v);
        return t;
    }
    public static TssSdtUlong operator ++(TssSdtUlong v)
    {
        TssSdtUlong t = new TssSdtUlong();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            ulong tmp = v.GetValue();
            // In the default unchecked context, ulong.MaxValue + 1 wraps to 0.
            tmp += 1;
            t.SetValue(tmp);
        }
        return t;
    }
    public static TssSdtUlong operator --(TssSdtUlong v)
    {
        TssSdtUlong t = new TssSdtUlong();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            ulong tmp = v.GetValue();
            // In the default unchecked context, 0 - 1 wraps to ulong.MaxValue.
            tmp -= 1;
            t.SetValue(tmp);
        }
        return t;
    }
}





/// <summary>
/// Uses the same scheme with a 16-bit key from GetShortXORKey.
/// </summary>
public class TssSdtShortSlot
{
    short[] m_value;
    short m_xor_key;
    int m_index;

    public TssSdtShortSlot()
    {
        m_value = new short[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtShortSlot NewSlot(TssSdtShortSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtShortSlot();
    }
    static void CollectSlot(TssSdtShortSlot slot)
    {

    }
    public void SetValue(short v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetShortXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        short tmp = v;
        // The XOR is computed as int and cast back to short. Both operands are 16-bit, so decoding
        // restores the original bits and sign.
        tmp = (short)(tmp ^ m_xor_key);
        m_value[index] = tmp;
        m_index = index;
    }
    public short GetValue()
    {
        short v = m_value[m_index];
        v = (short)(v ^ m_xor_key);
        return v;
    }
}




/// <summary>
/// Uses the same scheme with a key from GetUshortXORKey and the same int-then-cast masking as the
/// short slot.
/// </summary>
public class TssSdtUshortSlot
{
    ushort[] m_value;
    ushort m_xor_key;
    int m_index;

    public TssSdtUshortSlot()
    {
        m_value = new ushort[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtUshortSlot NewSlot(TssSdtUshortSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtUshortSlot();
    }
    static void CollectSlot(TssSdtUshortSlot slot)
    {

    }
    public void SetValue(ushort v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetUshortXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        ushort tmp = v;
        tmp = (ushort)(tmp ^ m_xor_key);
        m_value[index] = tmp;
        m_index = index;
    }
    public ushort GetValue()
    {
        ushort v = m_value[m_index];
        v = (ushort)(v ^ m_xor_key);
        return v;
    }
}




/// <summary>
/// Uses the same scheme with byte values and a key from GetByteXORKey.
/// </summary>
public class TssSdtByteSlot
{
    byte[] m_value;
    byte m_xor_key;
    int m_index;

    public TssSdtByteSlot()
    {
        m_value = new byte[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtByteSlot NewSlot(TssSdtByteSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtByteSlot();
    }
    static void CollectSlot(TssSdtByteSlot slot)
    {

    }
    public void SetValue(byte v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        byte tmp = v;
        tmp = (byte)(tmp ^ m_xor_key);
        m_value[index] = tmp;
        m_index = index;
    }
    public byte GetValue()
    {
        byte v = m_value[m_index];
        v = (byte)(v ^ m_xor_key);
        return v;
    }
}






/// <summary>
/// Float values cannot take ^ directly, so masking goes through GetFloatXORValue with a byte key
/// drawn from GetByteXORKey.
/// </summary>
public class TssSdtFloatSlot
{
    float[] m_value;
    byte m_xor_key;
    int m_index;

    public TssSdtFloatSlot()
    {
        m_value = new float[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtFloatSlot NewSlot(TssSdtFloatSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtFloatSlot();
    }
    static void CollectSlot(TssSdtFloatSlot slot)
    {

    }
    public void SetValue(float v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        // The same helper with the same key both masks and unmasks, so GetFloatXORValue must undo
        // itself when applied twice.
        m_value[index] =(TssSdtDataTypeFactory.GetFloatXORValue(v, m_xor_key));
        m_index = index;
    }
    public float GetValue()
    {
        float v = m_value[m_index];
        v = TssSdtDataTypeFactory.GetFloatXORValue(v, m_xor_key);
        return v;
    }
}




/// <summary>
/// The double counterpart of the float slot, masking through GetDoubleXORValue with a byte key.
/// </summary>
public class TssSdtDoubleSlot
{
    double[] m_value;
    byte m_xor_key;
    int m_index;

    public TssSdtDoubleSlot()
    {
        m_value = new double[TssSdtDataTypeFactory.GetValueArraySize()];
        m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
    }
    public static TssSdtDoubleSlot NewSlot(TssSdtDoubleSlot slot)
    {
        CollectSlot(slot);
        return new TssSdtDoubleSlot();
    }
    static void CollectSlot(TssSdtDoubleSlot slot)
    {

    }
    public void SetValue(double v)
    {
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        int index = m_index + 1;
        if (index == m_value.Length)
        {
            index = 0;
        }
        // Stored with the key that GetValue reuses, so the helper must reverse its own result.
        m_value[index] = (TssSdtDataTypeFactory.GetDoubleXORValue(v, m_xor_key));
        m_index = index;
    }
    public double GetValue()
    {
        double v = m_value[m_index];
        v = TssSdtDataTypeFactory.GetDoubleXORValue(v, m_xor_key);
        return v;
    }
}




/// <summary>
/// Wraps double values in a TssSdtDoubleSlot with the same lazy-slot and new-wrapper rules as
/// TssSdtInt.
/// </summary>
public class TssSdtDouble
{
    TssSdtDoubleSlot m_slot;
    public static TssSdtDouble NewTssSdtDouble()
    {
        TssSdtDouble t = new TssSdtDouble();
        t.m_slot = TssSdtDoubleSlot.NewSlot(null);
        return t;
    }
    double GetValue()
    {
        if (m_slot == null)
        {
            m_slot = TssSdtDoubleSlot.NewSlot(null);
        }
        return m_slot.GetValue();
    }
    void SetValue(double v)
    {
        if (m_slot == null)
        {
            m_slot = TssSdtDoubleSlot.NewSlot(null);
        }
        m_slot.SetValue(v);
    }
    public override string ToString()
    {
        return string.Format("{0}", GetValue());
    }
    /// <summary>
    /// A null wrapper converts to 0.0.
    /// </summary>
    public static implicit operator double(TssSdtDouble v)
    {
        if (v == null)
        {
            return 0;
        }
        return v.GetValue();
    }
    public static implicit operator TssSdtDouble(double v)
    {
        TssSdtDouble t = new TssSdtDouble();
        t.SetValue(v);
        return t;
    }
    /// <summary>
    /// A null operand yields 0, not 1. Otherwise the result is a fresh wrapper holding the read
    /// value plus 1.
    /// </summary>
    public static TssSdtDouble operator ++(TssSdtDouble v)
    {
        TssSdtDouble t = new TssSdtDouble();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            double tmp = v.GetValue();
            tmp += 1;
            t.SetValue(tmp);
        }
        return t;
    }
    /// <summary>
    /// A null operand yields 0. Otherwise the result is a fresh wrapper holding the read value
    /// minus 1.
    /// </summary>
    public static TssSdtDouble operator --(TssSdtDouble v)
    {
        TssSdtDouble t = new TssSdtDouble();
        if (v == null)
        {
            t.SetValue(0);
        }
        else
        {
            double tmp = v.GetValue();
            tmp -= 1;
            t.SetValue(tmp);
        }
        return t;
    }
}

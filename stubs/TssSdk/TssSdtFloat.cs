// Stand-in for the anti-cheat SDK's float value type: the value sits XOR-ed in a ring of slots under a fresh key per write.
public class TssSdtFloat
{
    float[] m_value;
    byte m_xor_key;
    int m_index;

    float GetValue()
    {
        if (m_value == null)
        {
            return 0f;
        }
        return TssSdtDataTypeFactory.GetFloatXORValue(m_value[m_index], m_xor_key);
    }

    void SetValue(float v)
    {
        if (m_value == null)
        {
            m_value = new float[TssSdtDataTypeFactory.GetValueArraySize()];
            m_index = TssSdtDataTypeFactory.GetRandomValueIndex() % m_value.Length;
        }
        m_xor_key = TssSdtDataTypeFactory.GetByteXORKey();
        m_index = (m_index + 1) % m_value.Length;
        m_value[m_index] = TssSdtDataTypeFactory.GetFloatXORValue(v, m_xor_key);
    }

    public override string ToString()
    {
        return string.Format("{0}", GetValue());
    }

    public static implicit operator float(TssSdtFloat v)
    {
        if (v == null)
        {
            return 0f;
        }
        return v.GetValue();
    }

    public static implicit operator TssSdtFloat(float v)
    {
        TssSdtFloat t = new TssSdtFloat();
        t.SetValue(v);
        return t;
    }
}

// Stand-in for the voice SDK's constants (QAVDefine).
public static class QAVDefine
{
    public const int QAV_TERMINAL_TYPE_PC = 1;
    public const int INPUT_NEED_RESAMP_BY_JAVA = 1;
}

// Stand-in for the voice SDK's event listener (QAVListener); no events come without the voice service.
public class QAVListener
{
    public QAVListener(object callback)
    {
    }
}

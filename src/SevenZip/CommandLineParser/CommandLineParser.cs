/*
 * Data holders for command-line switch parsing: a switch form, the result of matching a switch,
 * and a set of allowed sub-characters.
 */
namespace SevenZip.CommandLineParser
{
  using System.Collections;

  public class CommandForm
  {
    public bool PostStringMode;
    public string IDString = "";
    public CommandForm(string idString, bool postStringMode)
    {
      IDString = idString;
      PostStringMode = postStringMode;
    }
  };

  public class SwitchResult
  {
    public bool ThereIs;
    public bool WithMinus;
    public ArrayList PostStrings = new System.Collections.ArrayList();
    public int PostCharIndex;
    public SwitchResult()
    {
      // A switch counts as absent until ThereIs is set.
      ThereIs = false;
    }
  };

  class CommandSubCharsSet
  {
    public string Chars = "";
    public bool EmptyAllowed;
  }

}


/*
 * Declares shared integer constants and a MetaLib class whose static getters return fixed literals
 * naming this library; nothing is computed or stored.
 */
namespace ResKeywords
{
    public class ResKeywordsMacros
    {
          public const int RES_YES = 1;
          public const int RES_NO = 0;
          /// <summary>
          /// Genders here are zero-based, while ResTable starts male at 1, so a 1 means female here
          /// but male there.
          /// </summary>
          public const int RES_GENDER_MALE = 0;
          public const int RES_GENDER_FEMALE = 1;
          public const int RES_GENDER_NEUTER = 2;
          public const int RES_SONGINFO_STRING_LENGTH = 32;
        
    }

    public class MetaLib
    {
        public static int getVersion() {
            return 1;
        }
	
	    public static string getName() {
	        return "ResKeywords";
	    }
	
	    public static string getMd5Sum() {
	        return "f047f68c00ef1ee120dd83da96cc5464";
	    }
	
	    public static string getTdrVersion()
	    {
		    return "2.6.6, build at 20131008";
	    }


    }

}

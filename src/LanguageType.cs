//一種語言的全部文字
public class LanguageType
{
    /// <summary>
    /// One UI string per field for this language; UI_Manager reads NEWBEST and BESTSCORE.
    /// </summary>
    public string LANGUGE;
    public string PAUSED;
    public string MAINMENU;
    public string RESUME;
    public string SETTINGS;
    public string SOUNDS;
    public string VIBRATION;
    public string ON;
    public string OFF;
    public string NEWBEST;
    public string BESTSCORE;
    public string DRAGIT;
}

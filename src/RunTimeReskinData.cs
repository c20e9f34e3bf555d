using UnityEngine;

/// <summary>
/// The reskin colours in use; firebase_init fills the null ones from generated_reskinData.
/// </summary>
public static class RunTimeReskinData
{
    public static Color? MemmoryGameColor = null;
    public static Color? Level6BackCardColor = null;
    public static Color? Level12BackCardColor = null;
    public static Color? Level20BackCardColor = null;
    public static Color? ScoringColor = null;
    public static Color? WonTextColor = null;
    public static Color? EasyBtnColor = null;
    public static Color? MediumBtnColor = null;
    public static Color? HardBtnColor = null;
    public static Color? CardBackgroundColor = null;
}

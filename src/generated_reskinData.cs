/// <summary>
/// The reskin colours this build was made with, as "#RRGGBB".
/// </summary>
public static class generated_reskinData
{
    /// <summary>
    /// Each of these ten fields has a Color? field of the same name in RunTimeReskinData, and the
    /// tests' parsed helper turns such strings into colours with ColorUtility.TryParseHtmlString,
    /// asserting that parsing succeeds.
    /// </summary>
    public static string MemmoryGameColor = "#3A6EA5";
    public static string Level6BackCardColor = "#4CAF50";
    public static string Level12BackCardColor = "#FF9800";
    public static string Level20BackCardColor = "#E53935";
    public static string ScoringColor = "#FFC107";
    public static string WonTextColor = "#FFFFFF";
    public static string EasyBtnColor = "#8BC34A";
    public static string MediumBtnColor = "#FFB300";
    public static string HardBtnColor = "#D32F2F";
    public static string CardBackgroundColor = "#F5F5DC";
}

/// <summary>
/// Holds the fixed build-date text that the About box displays.
/// </summary>
internal class BuildDateStamp
{
    public const string Stamp = "2013-10-01";
}

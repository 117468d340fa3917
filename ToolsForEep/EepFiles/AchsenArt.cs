namespace ToolsForEep.EepFiles
{
    /// <summary>
    /// The kind of an axis as stored in the model file. No kind is named, so the XML carries the
    /// stored number.
    /// </summary>
    public enum AchsenArt
    {
    }
}

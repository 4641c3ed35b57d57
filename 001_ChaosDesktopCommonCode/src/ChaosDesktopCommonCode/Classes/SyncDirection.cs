namespace ChaosDesktopCommonCode.Classes
{
    /// <summary>
    /// Which side of a metadata exchange row is written: none, the document from ProjectWise, ProjectWise from the
    /// document, or the document only.
    /// </summary>
    public enum SyncDirection
    {
        None,
        UpdateDoc,
        UpdateDMS,
        OnlyDoc
    }

    /// <summary>
    /// How properties read from a template join a mapping: add the new ones, or replace all.
    /// </summary>
    public enum ChangeMetadataMethod
    {
        New,
        Overwrite
    }
}

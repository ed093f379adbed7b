namespace VelreVel
{
    /// <summary>
    /// What CreateIndexFileForm asks for and CreatingIndexFile writes into an index file.
    /// </summary>
    public class CreateIndexFileClass
    {
        public string Label = "";
        public string Description = "";
        public bool RecurseSubDirectories;
    }
}

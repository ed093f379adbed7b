/*
 * Pairs a source and a destination string in public fields, which the constructor stores as given.
 */
using System.Windows.Forms;
using ExtensionStrings = VelreVel.Settings.ExtensionStrings;


namespace VelreVel
{
    public class EnterNewFileNameClass
    {
        public string source;
        public string destination;

        public EnterNewFileNameClass(string source, string destination)
        {
            this.source = source;
            this.destination = destination;
        }
    }
}

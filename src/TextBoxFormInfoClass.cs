/*
 * Holds a Label, a TextBoxValue and a TextBoxMustBeFilled flag, all set by the constructor. Label
 * and the flag are readonly, so only TextBoxValue can change later.
 */
using System.Windows.Forms;
using ExtensionStrings = VelreVel.Settings.ExtensionStrings;


namespace VelreVel
{
    public class TextBoxFormInfoClass
    {
        public readonly bool TextBoxMustBeFilled;
        public readonly string Label;
        public string TextBoxValue;

        public TextBoxFormInfoClass(string Label, string TextBoxValue, bool TextBoxMustBeFilled)
        {
            this.Label = Label;
            this.TextBoxValue = TextBoxValue;
            this.TextBoxMustBeFilled = TextBoxMustBeFilled;
        }
    }
}

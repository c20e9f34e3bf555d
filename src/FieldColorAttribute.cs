using System;

namespace reskinScripts
{
    /// <summary>
    /// Marks a reskin colour field with its label and key, for the editor tool that reads them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FieldColorAttribute : Attribute
    {
        public string label;
        public string key;
        public FieldColorAttribute(string _label, string _key)
        {
            label = _label;
            key = _key;
        }
    }
}

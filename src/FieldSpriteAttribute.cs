using System;

namespace reskinScripts
{
    /// <summary>
    /// Marks a reskin sprite field with its label, size and asset path, for the editor tool that
    /// reads them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class FieldSpriteAttribute : Attribute
    {
        public string label;
        public int width;
        public int height;
        public string path;
        public FieldSpriteAttribute(string _label, int _width, int _height, string _path)
        {
            label = _label;
            width = _width;
            height = _height;
            path = _path;
        }
    }
}

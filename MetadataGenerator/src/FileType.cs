/*
 * Holds a file-name Regex and a Type; the parameterless constructor leaves both null until set.
 */
using System;
using System.Text.RegularExpressions;

namespace MetadataGenerator
{
    public class FileType
    {
        public Regex NamePattern { get; set; }
        public Type ObjType { get; set; }

        public FileType()
        {
        }

        public FileType(Regex namePattern, Type objType)
        {
            NamePattern = namePattern;
            ObjType = objType;
        }
    }
}

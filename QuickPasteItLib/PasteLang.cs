namespace QuickPasteItLib
{
    /// <summary>
    /// The languages a paste can be marked with; the lower-cased names are sprunge's highlighting
    /// names.
    /// </summary>
    public enum PasteLang
    {
        Text,
        CSharp,
        VbNet,
        Cpp,
        C,
        Xml,
        Html,
        JavaScript,
        Css,
        Sql,
        Python,
        Java
    }
}

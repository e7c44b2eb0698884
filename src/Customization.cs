namespace Zalvalor
{
    /// <summary>
    /// The names this build shows: the window title and the key of the form's icon in
    /// FormManager.resx.
    /// </summary>
    static class Customization
    {
        public const string ICON_NAME = "$this.Icon";
        public const string COMPANY_NAME = "Zalvalor";
        public const string SOFTWARE_NAME = "Logger Manager";
    }
}

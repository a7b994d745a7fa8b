// Stand-in for DevExpress.Utils and DevExpress.Data: the option enums and appearance holders PrintHelper sets.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Near, Center, Far }
    public enum VertAlignment { Center }
    public enum WordWrap { Wrap }
    public enum DefaultBoolean { False }

    public class TextOptions { public HorzAlignment HAlignment; public VertAlignment VAlignment; public WordWrap WordWrap; }

    public class AppearanceOptions { public bool UseTextOptions; }

    /// <summary>Kept but not applied: the printout uses plain text in the grid's font.</summary>
    public class AppearanceObject
    {
        public readonly TextOptions TextOptions = new TextOptions();
        public readonly AppearanceOptions Options = new AppearanceOptions();
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { String }
}

// Stand-in for the word-bank models of the outside data layer `AutoScale.Model.XML` (not in
// this repository).
using System.Collections.Generic;

namespace AutoScale.Model.XML
{
    /// <summary>One text of the word bank, or one control name of a group.</summary>
    public class WordCodeModel
    {
        public string Code { get; set; }
        public string ControlName { get; set; }
        /// <summary>A culture name such as "zh-CN" or "en-US".</summary>
        public string LanguageCode { get; set; }
        public string LanguageText { get; set; }
    }

    /// <summary>A named group of control names, each tied to a word-bank code.</summary>
    public class WordCodeGroupModel
    {
        public string GroupName { get; set; }
        public List<WordCodeModel> ListWordCodeModels { get; set; }
    }
}

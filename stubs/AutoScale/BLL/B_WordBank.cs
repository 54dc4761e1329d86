// Stand-in for `AutoScale.BLL.B_WordBank` of the outside data layer (not in this repository):
// the multi-language texts, over the WordBank and WordCodeGroup tables of AutoScaleData.xml.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using AutoScale.Model.XML;

namespace AutoScale.BLL
{
    public class B_WordBank
    {
        /// <summary>
        /// The texts of a form's controls in the calling thread's UI language: the group named
        /// like the form gives the control names and codes, the word bank the texts. Columns
        /// ControlName and ControlText; no rows when there are no texts.
        /// </summary>
        public DataTable GetMultiLanguageWords(string formName)
        {
            string language = Thread.CurrentThread.CurrentUICulture.Name;
            return AutoScaleData.Read(ds =>
            {
                DataTable result = new DataTable("MultiLanguageWords");
                result.Columns.Add("ControlName", typeof(string));
                result.Columns.Add("ControlText", typeof(string));
                var words = from g in ds.Tables["WordCodeGroup"].AsEnumerable()
                            where g.Field<string>("GroupName") == formName
                            join w in ds.Tables["WordBank"].AsEnumerable() on g.Field<string>("Code") equals w.Field<string>("Code")
                            where w.Field<string>("LanguageCode") == language
                            select new { ControlName = g.Field<string>("ControlName"), ControlText = w.Field<string>("LanguageText") };
                foreach (var word in words)
                {
                    result.Rows.Add(word.ControlName, word.ControlText);
                }
                return result;
            });
        }

        /// <summary>The whole word bank: code, language and text.</summary>
        public List<WordCodeModel> GetWordCodeDetail()
        {
            return AutoScaleData.Read(ds => ds.Tables["WordBank"].AsEnumerable()
                .Select(r => new WordCodeModel
                {
                    Code = r.Field<string>("Code"),
                    LanguageCode = r.Field<string>("LanguageCode"),
                    LanguageText = r.Field<string>("LanguageText")
                })
                .ToList());
        }

        /// <summary>The groups, each with its control names and their codes.</summary>
        public List<WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            return AutoScaleData.Read(ds => ds.Tables["WordCodeGroup"].AsEnumerable()
                .GroupBy(r => r.Field<string>("GroupName"))
                .Select(g => new WordCodeGroupModel
                {
                    GroupName = g.Key,
                    ListWordCodeModels = g.Select(r => new WordCodeModel { Code = r.Field<string>("Code"), ControlName = r.Field<string>("ControlName") }).ToList()
                })
                .ToList());
        }
    }
}

// Stand-in for `AutoScale.BLL.AWS.B_Config` of the outside data layer (not in this repository):
// the factory default parameters, over the DefaultParameter table of AutoScaleData.xml.
namespace AutoScale.BLL.AWS
{
    public class B_Config
    {
        /// <summary>All default parameters: ParameterName and ParameterValue.</summary>
        public System.Data.DataTable GetDefaultParameter()
        {
            return AutoScaleData.Read(ds => ds.Tables["DefaultParameter"].Copy());
        }
    }
}

// Stands in for InfoSoft's FusionCharts .NET helper (InfoSoftGlobal.FusionCharts, not on NuGet): the chart pages
// call RenderChartHTML for the Flash chart's <object>/<embed> HTML. Compiled into WebPay.dll by src/WebPay.csproj.
namespace InfoSoftGlobal
{
    public class FusionCharts
    {
        /// <summary>The HTML that embeds the chart swf with its data given by URL (dataUrl) or inline (dataXml).</summary>
        public static string RenderChartHTML(string chartSWF, string strURL, string strXML, string chartId, string chartWidth, string chartHeight, bool debugMode)
        {
            string vars = "&chartWidth=" + chartWidth + "&chartHeight=" + chartHeight + "&debugMode=" + (debugMode ? "1" : "0")
                + (strXML == "" ? "&dataURL=" + strURL : "&dataXML=" + strXML);
            return "<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" id=\"" + chartId + "\">"
                + "<param name=\"movie\" value=\"" + chartSWF + "\" /><param name=\"FlashVars\" value=\"" + vars + "\" /><param name=\"quality\" value=\"high\" />"
                + "<embed src=\"" + chartSWF + "\" FlashVars=\"" + vars + "\" quality=\"high\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" name=\"" + chartId + "\" type=\"application/x-shockwave-flash\" />"
                + "</object>";
        }
    }
}

/*
 * Renders a printable HTML card for one TANITA body-composition result held in a TanitaPrintDto.
 * The card shows a header with a back button, the patient's identity and address, whole-body
 * measures, and a per-segment table. ExecuteAsync writes fixed HTML fragments in order, with model
 * values between them, so each literal and its neighbouring Write call must stay paired to keep
 * the markup balanced. A few figures are derived while rendering: kcal from kJ, each mass as a
 * share of body weight, and row totals. The rest are printed as stored.
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor;
using Microsoft.AspNetCore.Razor.Hosting;
using System.Runtime.CompilerServices;
namespace Elojegyzes.Web.Pages.Muszer
{
    #pragma warning disable 1591

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/Muszer/_TanitaPrint.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_Muszer__TanitaPrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Elojegyzes.Models.TanitaPrintDto>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Runs once per render and has no awaits. Each Write HTML-encodes its value, while
        /// WriteLiteral emits the markup unchanged.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n<div class=\"card_shadow\">\r\n    <div class=\"flex partialfejlec\" id=\"EuKartyaViewheader\">\r\n        <div class=\"col-md-2\">\r\n");
WriteLiteral("        </div>\r\n        <div class=\"col-md-8\">\r\n            <div class=\"text-center fs-18\">");
// Only the header title and the back-button label go through Sz.N. The other labels are fixed
// Hungarian text.
Write(Sz.N("TANITA diagnosztikai vizsgálat eredménye"));
// The back button only calls client-side script on the #Printview element; nothing here handles a
// request for it.
WriteLiteral("</div>\r\n        </div>\r\n        <div class=\"col-md-2 partialfejleckilep\">\r\n            <button type=\"button\" class=\"btn btn-outline-secondary\" onclick=\"ModelHide(\'#Printview\')\">\r\n                <i class=\"fa-solid fa-arrow-left\"></i>");
Write(Sz.N("Vissza"));
WriteLiteral("\r\n            </button>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"card_\">\r\n\r\n\r\n    <div class=\"container my-1\">\r\n        <div class=\"row mb-1\">\r\n            <div class=\"col\">\r\n                <p><strong><u>Beteg adatai:</u></strong></p>\r\n                <p>\r\n                    <strong>");
Write(Model.betegNev);
WriteLiteral("</strong> (");
// szuldat is formatted without a null check, so it has to carry a value. With yyyy.MM.dd, a birth
// date of 5 March 1980 prints as 1980.03.05.
Write(Model.szuldat.ToString("yyyy.MM.dd"));
WriteLiteral(")<br>\r\n                    ");
Write(Model.irsz);
WriteLiteral(" ");
Write(Model.telepules);
WriteLiteral(", ");
Write(Model.cim);
WriteLiteral("<br>\r\n                    TAJ szám: <strong>");
Write(Model.taj);
WriteLiteral("</strong>\r\n                </p>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"col-6\">\r\n                <strong>Ruha súlya:</strong> ");
// Units are written as fixed text after each value, so the DTO must already hold kilograms, years
// and metres; nothing here converts them.
Write(Model.RUHA_SULYA);
WriteLiteral(" kg<br>\r\n                <strong>Életkor:</strong> ");
Write(Model.KORA);
WriteLiteral(" év\r\n            </div>\r\n            <div class=\"col-6 text-right\">\r\n                <strong>Vizsgálat időpontja:</strong> ");
// DATUM_VEGE is nullable. When it is null, the conditional access gives null and Write prints
// nothing, leaving the date label empty.
Write(Model.DATUM_VEGE?.ToString("yyyy.MM.dd"));
WriteLiteral("<br>\r\n                <strong>Mód:</strong> ");
Write(Model.testTipusNev);
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"row\">\r\n            <div class=\"col-6\">\r\n                <strong>Magasság:</strong> ");
Write(Model.MAGASSAG);
WriteLiteral(" m<br>\r\n                <strong>Súly:</strong> ");
Write(Model.WEIGHT);
WriteLiteral(" kg<br>\r\n                <strong>BMI:</strong> ");
Write(Model.BMI);
WriteLiteral(" kg/m<sup>2</sup><br>\r\n                <strong>BMR:</strong> ");
Write(Model.BMR);
WriteLiteral(" kJ = ");
// Converts kJ to kcal by dividing by 4.184 and formatting to two decimals, so 7000 kJ gives
// 1673.04. A missing BMR shows N/A here, while the kJ value before it prints empty.
Write(Model.BMR.HasValue ? (Model.BMR.Value / 4.184m).ToString("F2") : "N/A");
WriteLiteral(" kcal\r\n            </div>\r\n            <div class=\"col-6\">\r\n                <div class=\"row\">\r\n                    <div class=\"col-8 text-right\">\r\n                        <strong>Fat Free Mass:</strong><br>\r\n                        <strong>Fat Mass:</strong><br>\r\n                        <strong>Test víztartalma:</strong><br>\r\n                        <strong>Impedancia:</strong>\r\n                    </div>\r\n                    <div class=\"col-4 text-right\">\r\n                        ");
Write(Model.FAT_FREE_MASS);
WriteLiteral(" kg ");
// The share of body weight is computed only when both values exist; otherwise it shows N/A. For
// example, 54 kg fat-free mass at 72 kg weight gives 75.00. Fat mass and body water below follow
// the same pattern.
Write(Model.WEIGHT.HasValue && Model.FAT_FREE_MASS.HasValue ? (Model.FAT_FREE_MASS.Value / Model.WEIGHT.Value * 100).ToString("F2") : "N/A");
WriteLiteral(" %<br>\r\n                        ");
Write(Model.FAT_MASS);
WriteLiteral(" kg ");
Write(Model.WEIGHT.HasValue && Model.FAT_MASS.HasValue ? (Model.FAT_MASS.Value / Model.WEIGHT.Value * 100).ToString("F2") : "N/A");
WriteLiteral(" %<br>\r\n                        ");
Write(Model.BODY_WATER_MASS);
WriteLiteral(" kg ");
Write(Model.WEIGHT.HasValue && Model.BODY_WATER_MASS.HasValue ? (Model.BODY_WATER_MASS.Value / Model.WEIGHT.Value * 100).ToString("F2") : "N/A");
WriteLiteral(" %<br>\r\n                        ");
// F0 rounds impedance to a whole number, so 512.6 prints as 513. The table's total column prints
// the same value without this formatting.
Write(Model.WHOLE_BODY_IMP.HasValue ? Model.WHOLE_BODY_IMP.Value.ToString("F0") : "N/A");
WriteLiteral(" Ohm\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <h3 class=\"text-center mb-3\">Szegmentálási eloszlás</h3>\r\n        <table class=\"table table-sm table-borderless\">\r\n            <thead>\r\n                <tr>\r\n                    <th></th>\r\n                    <th class=\"text-right\">Bal láb</th>\r\n                    <th class=\"text-right\">Jobb láb</th>\r\n                    <th class=\"text-right\">Bal kar</th>\r\n                    <th class=\"text-right\">Jobb kar</th>\r\n                    <th class=\"text-right\">Törzs</th>\r\n                    <th class=\"text-right\">Összesen</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n                <tr>\r\n                    <td><strong>Zsír [%]</strong></td>\r\n                    <td class=\"text-right\">");
// Cells in every row follow the header order: left leg, right leg, left arm, right arm, trunk,
// then total. Here the total shows the stored BODY_FAT_PERCENT rather than a sum of the segments.
Write(Model.LL_BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                    <td class=\"text-right\">");
Write(Model.RL_BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                    <td class=\"text-right\">");
Write(Model.LA_BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                    <td class=\"text-right\">");
Write(Model.RA_BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                    <td class=\"text-right\">");
Write(Model.TRUNK_BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                    <td class=\"text-right\">");
Write(Model.BODY_FAT_PERCENT);
WriteLiteral(" %</td>\r\n                </tr>\r\n                <tr>\r\n                    <td><strong>Zsír mennyiség [kg]</strong></td>\r\n                    <td class=\"text-right\">");
Write(Model.LL_FAT_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RL_FAT_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.LA_FAT_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RA_FAT_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.TRUNK_FAT_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
// The row total adds the five segment values. If these members are nullable, one missing segment
// makes the whole sum null, and the cell shows only the unit.
Write(Model.LL_FAT_MASS + Model.RL_FAT_MASS + Model.LA_FAT_MASS + Model.RA_FAT_MASS + Model.TRUNK_FAT_MASS);
WriteLiteral(" kg</td>\r\n                </tr>\r\n                <tr>\r\n                    <td><strong>Fat Free Mass / FFM [kg]</strong></td>\r\n                    <td class=\"text-right\">");
Write(Model.LL_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RL_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.LA_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RA_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.TRUNK_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
// This total is the same five-segment sum as the fat mass row, with the same result when a segment
// is missing.
Write(Model.LL_FAT_FREE_MASS + Model.RL_FAT_FREE_MASS + Model.LA_FAT_FREE_MASS + Model.RA_FAT_FREE_MASS + Model.TRUNK_FAT_FREE_MASS);
WriteLiteral(" kg</td>\r\n                </tr>\r\n                <tr>\r\n                    <td><strong>Izom tömeg / PPM [kg]</strong></td>\r\n                    <td class=\"text-right\">");
Write(Model.LL_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RL_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.LA_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.RA_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
Write(Model.TRUNK_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n                    <td class=\"text-right\">");
// This total is again the five-segment sum, here over predicted muscle mass.
Write(Model.LL_PREDICTED_MUSCLE_MASS + Model.RL_PREDICTED_MUSCLE_MASS + Model.LA_PREDICTED_MUSCLE_MASS + Model.RA_PREDICTED_MUSCLE_MASS + Model.TRUNK_PREDICTED_MUSCLE_MASS);
WriteLiteral(" kg</td>\r\n\r\n                </tr>\r\n                <tr>\r\n                    <td><strong>Impedancia [Ohm]</strong></td>\r\n                    <td class=\"text-right\">");
Write(Model.LEFT_LEG_IMP);
WriteLiteral(" Ω</td>\r\n                    <td class=\"text-right\">");
Write(Model.RIGHT_LEG_IMP);
WriteLiteral(" Ω</td>\r\n                    <td class=\"text-right\">");
Write(Model.LEFT_ARM_IMP);
WriteLiteral(" Ω</td>\r\n                    <td class=\"text-right\">");
Write(Model.RIGHT_ARM_IMP);
// There is no trunk impedance, so an empty cell fills the trunk column and keeps the whole-body
// value under the total heading.
WriteLiteral(" Ω</td>\r\n                    <td></td>\r\n                    <td class=\"text-right\">");
// The total column repeats the whole-body impedance unrounded, unlike the F0 form shown beside the
// body measures.
Write(Model.WHOLE_BODY_IMP);
WriteLiteral(" Ω</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n\r\n    </div>\r\n</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties like this one are filled by the view activation before ExecuteAsync
        /// runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public MuszerService Ms { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public AdminService As { get; private set; }
        /// <summary>
        /// Sz supplies the N lookup used for the header title and the back-button label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public SessionServices Sz { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the same DTO as Model, so any expression-based helper calls would bind
        /// against TanitaPrintDto members.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Elojegyzes.Models.TanitaPrintDto> Html { get; private set; }
    }
}
#pragma warning restore 1591

/*
 * Fetches dashboard details through the account facade and prepares inputs for Telerik pie charts.
 * Fixed hex colour lists become SliceStyle lists by position. GetIncidentsChartData turns incident
 * counts into ChartModel values. The data and the style lists are built separately and line up
 * only by index, so their order and length decide which colour each slice gets.
 */
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using Com.Telerik.Widget.Chart.Visualization.PieChart;
using Java.Util;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class DashboardViewModel : AndroidViewModel
    {
        private readonly IAccount accountFacade;
        /// <summary>
        /// The style builders index these lists by fixed position. Removing an entry makes them
        /// throw ArgumentOutOfRangeException, and reordering entries changes which slice gets which
        /// colour.
        /// </summary>
        private readonly List<string> _studentTallyColorList = new List<string> { "#72D9E2", "#7D816E", "#C1C1C1" };
        private readonly List<string> _incidentColorList = new List<string> { "#82D6BE", "#BBDB89", "#7EADEB", "#9B9B9B" };


        /// <summary>
        /// Returns the same list instance, not a copy, so changes made through it affect
        /// GetIncidentStyle.
        /// </summary>
        public List<string> IncidentColorList => _incidentColorList;

        public DashboardViewModel(global::Android.App.Application application) : base(application)
        {
            accountFacade = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Revere);
        }

        public async Task<BaseEntity<DashboardDetailResponse>> GetUserDashboardDetails(string date, string uuid, string loggedInSchoolCode)
        {
            return await accountFacade.GetUserDashboardDetails(date, loggedInSchoolCode, uuid);
        }

        /// <summary>
        /// Returns one style per tally colour in list order, so the first data slice takes the
        /// first colour.
        /// </summary>
        public List<SliceStyle> GetStudentTallyStyle()
        {
            return new List<SliceStyle>
            {
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(_studentTallyColorList[0])
                },
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(_studentTallyColorList[1])
                },
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(_studentTallyColorList[2])
                }
            };
        }

        /// <summary>
        /// Returns a single style, matching the single placeholder value that GetIncidentsChartData
        /// yields when there are no incident details.
        /// </summary>
        public List<SliceStyle> GetNoIncidentStyle()
        {
            return new List<SliceStyle>
            {
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor("#C8D9DE")
                }
            };
        }

        /// <summary>
        /// Returns four styles for the four incident colours. A slice beyond the fourth has no
        /// style in this list.
        /// </summary>
        public List<SliceStyle> GetIncidentStyle()
        {
            return new List<SliceStyle>
            {
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(IncidentColorList[0])
                },
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(IncidentColorList[1])
                },
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(IncidentColorList[2])
                },
                new SliceStyle
                {
                    FillColor = global::Android.Graphics.Color.ParseColor(IncidentColorList[3])
                }
            };
        }

        /// <summary>
        /// This replaces incidentDetails.Details with a sorted list, so the caller's object also
        /// sees the new order. The returned chart values follow that order.
        /// </summary>
        public ArrayList GetIncidentsChartData(Incidents incidentDetails)
        {
            ArrayList chartData = new ArrayList();
            if (incidentDetails.Details != null && incidentDetails.Details.Count > 0)
            {
                // The sort is ascending by CountDecimal, while the values added below come from
                // Count. If the two agree, counts 5, 2 and 9 produce the chart values 2, 5 and 9.
                incidentDetails.Details = incidentDetails.Details.OrderBy(o => o.CountDecimal).ToList();
                foreach (var item in incidentDetails.Details)
                {
                    chartData.Add(new ChartModel(item.Count));
                }
            }
            else
            {
                // A null or empty Details produces one value of 100, so the chart receives one
                // slice instead of none.
                chartData.Add(new ChartModel(100));
            }
            return chartData;
        }
    }
}

/*
 * The summary page: the last calls and the lines' status, in the order asked for.
 */
using System.Collections.Generic;

namespace MireRo.Domain.ViewModel
{
    public class SummaryVM
    {
        public IEnumerable<RecorderResultVM> Calls { get; set; }
        public IEnumerable<ChannelVM> Channels { get; set; }
        public string OrderBy { get; set; }
    }
}

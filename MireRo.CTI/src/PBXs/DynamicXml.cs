using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MireRo.CTI.Interfaces;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.CTI.PBXs
{
    /// <summary>
    /// DynamicCsv for XML ticket files: each field's XmlNode is the XPath of that field in a ticket
    /// (e.g. //Ticket/Duration); the tickets are the nodes that the first field's path ends in the
    /// parent of (//Ticket), and every field's path starts with theirs.
    /// </summary>
    public class DynamicXml : DynamicCsv
    {
        public DynamicXml(IDAL dataAccess, IFileHandler fileHandler, IPBX pbx, CtiImportSettings importSettings)
            : base(dataAccess, fileHandler, pbx, importSettings)
        {
        }

        protected override IList<IDictionary<string, string>> ReadTickets()
        {
            var fields = _ticketFields.OrderBy(x => x.FieldOrder).ToList();
            var ticketPath = fields[0].XmlNode.Substring(0, fields[0].XmlNode.LastIndexOf('/'));
            var document = new XmlDocument();
            document.Load(_currentFile);

            var result = new List<IDictionary<string, string>>();
            foreach (XmlNode ticketNode in document.SelectNodes(ticketPath))
            {
                var ticket = new Dictionary<string, string>();
                foreach (var field in fields)
                {
                    var node = ticketNode.SelectSingleNode(field.XmlNode.Substring(ticketPath.Length + 1));
                    if (node != null)
                        ticket.Add(GetFieldName(field.Name), node.InnerText.Trim());
                }
                result.Add(ticket);
            }
            return result;
        }
    }
}

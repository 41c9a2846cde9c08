/*
 * Root object for an INVOICES report document. It holds the request metadata (organization, user,
 * request id and date) as raw strings. Repeated INVOICE elements sit directly under the root and
 * are collected in document order into one list, and a single BATCH_TOTALS element binds to its
 * own object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NexoImporterFakturXML.XMLs.OracleReportInvoices;
[XmlRoot(ElementName = "INVOICES")]
public class INVOICES
{
    [XmlElement(ElementName = "SO_ORGANIZATION_ID")]
    public string SO_ORGANIZATION_ID { get; set; }
    [XmlElement(ElementName = "USER_ID")]
    public string USER_ID { get; set; }
    [XmlElement(ElementName = "USER_NAME")]
    public string USER_NAME { get; set; }
    [XmlElement(ElementName = "REQUEST_ID")]
    public string REQUEST_ID { get; set; }
    [XmlElement(ElementName = "REQUEST_DATE")]
    public string REQUEST_DATE { get; set; }
    /// <summary>
    /// Because XmlElement sits on a list, INVOICE elements appear unwrapped under INVOICES, and
    /// each becomes one list entry.
    /// </summary>
    [XmlElement(ElementName = "INVOICE")]
    public List<INVOICE> INVOICE { get; set; }
    [XmlElement(ElementName = "BATCH_TOTALS")]
    public BATCH_TOTALS BATCH_TOTALS { get; set; }
}

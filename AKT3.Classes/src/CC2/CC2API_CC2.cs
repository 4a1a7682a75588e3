/*
 * Data contracts for the activity and license calls of CC2Api. They cover activity list entries,
 * license entries, parameter and result types for attaching a document, and an empty type for
 * requests that send no body. An activity list entry can also be turned into a lite
 * RepertoriumOperationData for display before full metadata is fetched.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace AKT3.Classes.CC2
{
    [DataContract]
    public class ActivityListData
    {
        public List<ActivityListElementData> Values { get; set; }
    }

    [DataContract]
    public class ActivityListElementData
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public DateTime created { get; set; }
        [DataMember]
        public string numerRepertorium { get; set; }
        [DataMember]
        public DateTime? data { get; set; }
        [DataMember]
        public string rodzajUmowy { get; set; }
        [DataMember]
        public string nazwaPliku {get; set;}
        [DataMember]
        public string krotkaTrescCzynnosci { get; set; }

        /// <summary>
        /// Builds a display-only operation from the list entry alone.
        /// </summary>
        public RepertoriumOperationData ToOperationDataLite()
        {
            var data = new RepertoriumOperationData();

            data.DocumentAi = new DocumentAiData();
            data.DocumentAi.Lite = true;
            // The entry itself is kept on DocumentAi with Lite set, so later code can tell the
            // operation came from this list element.
            data.DocumentAi.Data = this;

            // The file name is followed by the creation time in the current culture's general
            // format and a beta marker, e.g. "akt.pdf 2/3/2024 10:15:00 AM (beta)" under en-US.
            data.Data.NumerRepertorium = nazwaPliku + string.Format(" {0:G} (beta)", created);
            data.Data.Tresc = krotkaTrescCzynnosci??"";

            return data;
        }
    }

    [DataContract]
    public class ActivitiAttachDocPar : IO.JsonDataBase<ActivitiAttachDocPar>
    {
        [DataMember]
        public string ActivityId = "";
    }

    [DataContract]
    public class ActivitiAttachDocData : IO.JsonDataBase<ActivitiAttachDocData>
    {
        [DataMember]
        public string X = "";
    }

    [DataContract]
    public class LicenseListElementData
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string ProductCode { get; set; }
        [DataMember]
        public string ProductCategoryId { get; set; }
        [DataMember]
        public DateTime? Activated { get; set; }
        [DataMember]
        public DateTime ValidUntil { get; set; }
        [DataMember]
        public int Period { get; set; }
        [DataMember]
        public int RequestLimit { get; set; }
        [DataMember]
        public int RemainingRequests { get; set; }
    }

    /// <summary>
    /// Used as the request type for GET calls that carry no body, such as the activity list and
    /// license queries in CC2Api.
    /// </summary>
    [DataContract]
    public class NoData : IO.JsonDataBase<NoData>
    {
    }

}

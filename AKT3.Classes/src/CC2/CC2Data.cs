/*
 * Data contracts exchanged with the CC2 service: the login, temporary-password, reset and
 * password-change parameters with the token that comes back, the activity created and its change
 * list, the act model and plain text replies. It also holds the licence levels and the in-program
 * wrapper for a document. Field names are the serialized keys, because no DataMember sets a Name.
 */
using System.Runtime.Serialization;

namespace AKT3.Classes.CC2
{
    [DataContract]
    public class AuthenticateUserPar
    {
        [DataMember]
        public string eMail;
        [DataMember]
        public string password;
    }

    [DataContract]
    public class AuthenticateUserTempPar
    {
        [DataMember]
        public string tmpPassword;
    }

    [DataContract]
    public class AuthenticateUserResetPar
    {
        [DataMember]
        public string id;
        [DataMember]
        public string eMail;
    }

    [DataContract]
    public class AuthenticateUserChangePassPar
    {
        [DataMember]
        public string newPassword;
    }

    [DataContract]
    public class AuthenticateUserData
    {
        [DataMember]
        public string token;
    }

    [DataContract]
    public class ActivitiCreatePar
    {
        [DataMember]
        public string activityId;
    }

    /// <summary>Zmiany po utworzeniu czynności: changes[0].Event.activityId.</summary>
    [DataContract]
    public class ActivitiStateData
    {
        /// <summary>
        /// The activity id is read from the first element, so a null or empty array carries no id.
        /// </summary>
        [DataMember]
        public ActivitiChangeData[] changes;
    }

    [DataContract]
    public class ActivitiChangeData
    {
        /// <summary>
        /// The capitalised field name is also its key in the serialized data.
        /// </summary>
        [DataMember]
        public ActivitiEventData Event;
    }

    [DataContract]
    public class ActivitiEventData
    {
        [DataMember]
        public string activityId;
    }

    /// <summary>Metadane aktu odczytane przez usługę: model aktu.</summary>
    [DataContract]
    public class AktModelData
    {
        [DataMember]
        public AktModel aktModel { get; set; }
    }

    [DataContract]
    public class TextResponse
    {
        [DataMember]
        public string text;
    }

    public enum NotarisLicense
    {
        None,
        Expired,
        Community2024,
        Basic2024,
        Pro2024
    }

    /// <summary>Dokument z usługi AI przy czynności; Lite: tylko pozycja listy (Data).</summary>
    public class DocumentAiData
    {
        /// <summary>
        /// This class has no DataContract attribute; it is only an in-program wrapper.
        /// </summary>
        public bool Lite { get; set; }
        public ActivityListElementData Data { get; set; }
    }
}

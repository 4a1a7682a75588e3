/*
 * States of a repertory act, stored by name in czynnosc.status, so renaming a member breaks
 * reading existing rows.
 */
namespace AKT3.Classes.BasicData
{
    /// <summary>Stan czynności repertorium (kolumna czynnosc.status).</summary>
    public static class StatusCzynnosci
    {
        public enum Typ
        {
            AKTUALNE,
            DZISIEJSZA,
            ARCHIWUM,
            WAITINGFORIMPORT
        }
    }
}

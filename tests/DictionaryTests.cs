using AKT3.Classes.FluNH;
using AKT3.Classes.FluNH.Entities;
using AKT3.DB;
using Xunit;

namespace AKT3.Tests
{
    public class DictionaryTests
    {
        [Fact]
        public void KwDepartmentsAreLoadedFromTheServerAndUpdatedInPlace()
        {
            using (var db = new TestDb("kw"))
            {
                db.Run(NumerWydzialuKW.Query_CreateTeable(), "INSERT INTO numer_wydzialu_kw (kod, nazwa) VALUES ('WA1M', 'stara nazwa')");
                FluDB.NotarisFDB = new FluDBo(TestDb.Server, db.Name, "root", "", TestDb.Port);
                NumerWydzialuKW.Update();
                Assert.Equal("3", BD.SExQueryS("SELECT COUNT(*) FROM numer_wydzialu_kw"));
                Assert.Equal("Sąd Rejonowy dla Warszawy-Mokotowa w Warszawie, XIII Wydział Ksiąg Wieczystych", BD.SExQueryS("SELECT nazwa FROM numer_wydzialu_kw WHERE kod = 'WA1M'"));
            }
        }
    }
}

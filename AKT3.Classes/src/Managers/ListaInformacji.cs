using System;
using System.Collections.Generic;
using System.Data;
using AKT3.Classes.DataBase;
using AKT3.DB;

namespace AKT3.Classes.Managers
{
    /// <summary>Wpisy tabeli informacja w kolejności ich zapisania.</summary>
    public class ListaInformacji : List<Informacja>
    {
        public static ListaInformacji Create()
        {
            var lista = new ListaInformacji();
            foreach (DataRow r in BD.SExQueryDT("SELECT data, wersja, operacja, osoba, komentarz FROM informacja ORDER BY id_informacji").Rows)
                lista.Add(new Informacja(Convert.ToDateTime(r[0]), r[1].ToString(), r[2].ToString(), r[3].ToString(), r[4].ToString()));
            return lista;
        }
    }
}

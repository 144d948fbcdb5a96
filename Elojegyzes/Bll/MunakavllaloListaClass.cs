/*
 * Groups job-role and qualification rows, family anamnesis, allergy text and items, four illness
 * slots, exposures and lifestyle entries as plain settable properties with no logic.
 */
using Elojegyzes.Models;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;
using System;
using System.Collections.Generic;

namespace Elojegyzes.Bll;

public class MunakavllaloListaClass
{
    /// <summary>
    /// There is no initializer, so this list and the others stay null until a caller assigns them.
    /// </summary>
    public List<MunkavallaloListaTorzsadatMunkakorok> Fe_ListaTorzsadatMunkakorok { get; set; }

    public List<MunkavallaloListaKepzettsegek> Fe_listaKepzettsegek { get; set; }

    public FeCsaladiAnamnezis FeCsaladiAnamnezis { get; set; }
    public String AllergiaSzoveg { get; set; }

    public List<AllergiaTetel> AllergiaTetel { get; set; }

    public FeBetegsegClass FeBetegsegek1 { get; set; }
    public FeBetegsegClass FeBetegsegek2 { get; set; }
    public FeBetegsegClass FeBetegsegek3 { get; set; }
    public FeBetegsegClass FeBetegsegek4 { get; set; }
    public List<ExpozicoClass> Expozicio { get; set; }

   

    public List<EletmodRec> Eletmod { get; set; }


}

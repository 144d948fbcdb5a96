/*
 * Declares an immutable positional record with value equality holding five values.
 */
using System;
using System.Security.Claims;


namespace Elojegyzes.Bll;





public record FeKepzettsegSave
  (
  decimal id ,
  decimal dolgozo ,
string jelleg ,
string nev ,
DateTime datum
);

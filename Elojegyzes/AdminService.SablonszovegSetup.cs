/*
 * Reads administrative data: template texts, global setup values, per-unit parameters and
 * per-unit, per-operator permission entries. A template is stored either as compressed bytes in
 * SZOVEG or, when that column is null, encrypted in SZOVEG_NEW. Compress and Uncompress are a
 * matched pair: both use Latin1 and the same 14-byte prefix, 12 zero bytes followed by 0x78 0x9C,
 * in front of raw deflate data. Lookups return "" (or -9999 for numbers) when there is no row or
 * no value. GetSablonSzoveg and GetEgysKezelJog log exceptions through LogTableInsert with the
 * current operator and return "" instead of throwing.
 */
using System;
using System.Collections.Generic;
using static Elojegyzes.Models.UserModel;
using System.Linq;
using Elojegyzes.Models;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using System.IO;
using System.IO.Compression;
using System.Text;
using Elojegyzes.Data;
using Elojegyzes.Models.Beteg;

namespace Elojegyzes
{
    public partial class AdminService 
    {
        #region Sablonszövegek

        /// <summary>
        /// Reads the row by ID twice when needed: first the compressed column, then the encrypted
        /// column if the compressed one is null.
        /// </summary>
        public string GetSablonSzoveg(int id) 
        {          
                try { 
                    var sablon = db._SZOVEG.Where(s => s.ID_SZOVEG == id).Select(s => new SablonSzovegClass { ID_SZOVEG = s.ID_SZOVEG, SZOVEG = s.SZOVEG }).FirstOrDefault();
                    // On the fallback path, SZOVEG_NEW is projected into the same SZOVEG property,
                    // so sablon.SZOVEG then holds the encrypted bytes passed to Decrypt.
                    if (sablon.SZOVEG == null)
                    {
                        sablon = db._SZOVEG.Where(s => s.ID_SZOVEG == id).Select(s => new SablonSzovegClass { ID_SZOVEG = s.ID_SZOVEG, SZOVEG = s.SZOVEG_NEW }).FirstOrDefault();
                       return ADVAPI32.Decrypt(sablon.SZOVEG, "SABLON_DECRYPT_KEY_PLACEHOLDER");
                    }
                    return Uncompress(sablon.SZOVEG);
                }
                catch (DbUpdateException e)
                {
                    // The inner exception's message is preferred when there is one, since it
                    // usually carries the database's own error text.
                    LogTableInsert("GetSablonSzoveg", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                }
                catch (Exception e)
                {
                    LogTableInsert("dosGetSablonSzovegki", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                }
            
         return "";
        }





        /// <summary>
        /// Latin1 gives one byte per character, so characters above U+00FF are not preserved.
        /// </summary>
        public byte[] Compress(string szoveg)
        {
            // Encoded with Latin1, the same encoding that Uncompress decodes with.
            byte[] data = Encoding.Latin1.GetBytes(szoveg);
            using (var ms = new MemoryStream())
            {
                int hlen = 4;
                // The 12 leading bytes stay zero; Uncompress discards them without checking their
                // contents.
                byte[] header = new byte[12];
                byte[] buf = new byte[hlen];
                ms.Write(header, 0, header.Length);
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                // ms.ToArray is read only after the DeflateStream is disposed, because disposing
                // flushes the final compressed block. MemoryStream.ToArray still works after the
                // stream is closed.
                using (var ds = new DeflateStream(ms, CompressionMode.Compress))
                {
                    ds.Write(data, 0, data.Length);
                }
                var tura = ms.ToArray();
                return tura;
            }                
        }

        /// <summary>
        /// A null input returns "". Otherwise the method drops 12 bytes, skips 2 more and inflates
        /// the rest. For example, a 20-byte input leaves 8 bytes, of which 6 are deflate data.
        /// Input shorter than 12 bytes gives a negative array length and throws, which
        /// GetSablonSzoveg catches and logs.
        /// </summary>
        public string Uncompress(byte[] adat)
        {
            if (adat != null) { 
            byte[] ujdat = new byte[adat.Length - 12];
            Array.Copy(adat, 12, ujdat, 0, adat.Length - 12);
            MemoryStream ms = new MemoryStream(ujdat);
            // These two reads step past 0x78 0x9C, because DeflateStream expects raw deflate data
            // with no zlib header.
            ms.ReadByte();
            ms.ReadByte();
            DeflateStream ds = new DeflateStream(ms, CompressionMode.Decompress);
            MemoryStream og = new MemoryStream();
            ds.CopyTo(og);
            og.ToArray();
                return Encoding.Latin1.GetString(og.ToArray()); 
            }
            return "";
        }


        #endregion

        /// <summary>
        /// Encoding.Convert decodes the UTF-8 bytes and re-encodes them as ASCII. Each non-ASCII
        /// character becomes '?', so "é" becomes "?".
        /// </summary>
        public string Codepage(string text) 
        {
           Encoding asc = Encoding.ASCII;
           Encoding utf = Encoding.UTF8;
           byte[] utfBuff = utf.GetBytes(text);
           byte[] ascBuff = Encoding.Convert(utf, asc, utfBuff);
           char[] ascChar = new char[asc.GetCharCount(ascBuff, 0, ascBuff.Length)];     
              asc.GetChars(ascBuff, 0, ascBuff.Length, ascChar, 0);
           string ascString = new string(ascChar);
          return ascString;

        }

        #region Setup access 08.09.

        /// <summary>
        /// A missing row and a null C_ERTEK both give "", so callers cannot tell either case from a
        /// stored empty string.
        /// </summary>
        public string F_setup(string kulcs)
        {            
            GetStringRec res = db.SETUP.Where(s => s.ID == kulcs)
                                        .Select(s => new GetStringRec(s.C_ERTEK))
                                        .FirstOrDefault();
            if (res == null)
                return "";
            if (res.Ertek == null)
                return "";
            return res.Ertek;
        }

        /// <summary>
        /// Returns -9999 when the row is missing or N_ERTEK is null, so a stored -9999 looks the
        /// same as an absent value.
        /// </summary>
        public decimal F_setupN(string kulcs)
        {
            GetNumberRec res = db.SETUP.Where(s => s.ID == kulcs)
                                        .Select(s => new GetNumberRec(s.N_ERTEK))
                                        .FirstOrDefault();
            if (res == null)
                return -9999;
            if (res.Ertek == null)
                return -9999;

            return (decimal)res.Ertek;
        }

        #endregion





        #region EGYSPARAM access 08.09.

        /// <summary>
        /// Takes the first row matching both the unit and the parameter key, or "" when there is
        /// none.
        /// </summary>
        public string GetEgysparam(decimal egyseg, string kulcs)
        {
            GetStringRec res = db.EGYSPARAM.Where(p => p.IF_EGYSEG == egyseg && p.IF_PARAM == kulcs)
                                            .Select(p => new GetStringRec(p.Egysparam))
                                            .FirstOrDefault();
            if (res == null)
                return "";
            if (res.Ertek == null)
                return "";
            return res.Ertek;
        }

        /// <summary>
        /// ToList yields an empty list, not null, when the unit has no parameters.
        /// </summary>
        public List<EgysParamRec> GetEgysparam(decimal egyseg)
        {
            List<EgysParamRec> res = db.EGYSPARAM.Where(t => t.IF_EGYSEG == egyseg)
                                                    .Select(t => new EgysParamRec(t.IF_EGYSEG, t.IF_PARAM, t.Egysparam, t.hparam))
                                                    .ToList();
            if (res != null && res.Count > 0)
                return res;
            return res;
        }
 
        /// <summary>
        /// Searches a list already loaded by GetEgysparam(decimal), so reading several keys costs a
        /// single query.
        /// </summary>
        public string GetEgysparValue(List<EgysParamRec> egysparam, string kulcs)
        {
            EgysParamRec res = egysparam.Find(e => e.Kulcs == kulcs);
            if (res == null) 
                    return "" ; 
            if ( res.Ertek == null) 
                return "";
            return res.Ertek;
        }

        #endregion




        #region EGYSKEZJOG access 08.09.

        /// <summary>
        /// SingleOrDefault throws when more than one row matches. That exception is caught, logged
        /// and "" returned, the same result as when no row exists.
        /// </summary>
        public string GetEgysKezelJog(decimal egyseg, decimal kezelo, string kulcs)
        {
            try
            {
                EgysKezJogRec res = db.EGYSKEZJOG.Where(t => t.IF_EGYSEG == egyseg && t.IF_KEZELO == kezelo && t.IF_JOGPAR == kulcs)
                                                  .Select(t => new EgysKezJogRec(t.IF_MODUL, t.IF_JOGPAR, t.IF_KEZELO, t.IF_EGYSEG))
                                                  .SingleOrDefault();
                if (res == null)
                    return "";

                return res.If_jogpar;
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("GetEgysKezelJog", "update", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("GetEgysKezelJog", "update", e.InnerException?.Message ?? e.Message, GetKezelo());
            }

            return "";
        }

        #endregion








    }
}

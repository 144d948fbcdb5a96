using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {

public partial record FogBNORec
    {
    /// <summary>
    /// The outputs come in the order Id_BNO, Bnokod, bnoNev, and `var (id, kod, nev) = rec` relies
    /// on that order. Reordering the parameters would silently swap the two strings at every call
    /// site that deconstructs.
    /// </summary>
    public void Deconstruct(out decimal Id_BNO, out string Bnokod, out string bnoNev)
    {
        Id_BNO = this.Id_BNO;
        Bnokod = this.Bnokod;
        bnoNev = this.bnoNev;
    }
    }


/// <summary>
/// Positional record, so equality compares both Id and Id_BeavFog. Two links with the same Id but a
/// different Id_BeavFog are not equal.
/// </summary>
public record FogTemp(decimal Id,decimal Id_BeavFog);


/// <summary>
/// r, g and b are plain decimals with no range check. SZIN is stored on its own and is neither
/// derived from nor checked against them here.
/// </summary>
public record FogSzinRec(string? kod,string? megnev,decimal r,decimal g,decimal b,string? SZIN);


public partial record FogStatuszRec
    
    {

    /// <summary>
    /// Every argument is positional, and most are strings, so swapping two of them at a call site
    /// still compiles. Callers must keep this order: each tooth's value then its _jel marking for
    /// teeth 11 to 48, then also, then the chart header fields, and last the s*_jel markings, which
    /// have no value partner.
    /// </summary>
    public FogStatuszRec(string? felso, string? felso_jel,
        string? quad1, string? quad1_jel, string? quad2, string? quad2_jel,
        string? quad3, string? quad3_jel, string? quad4, string? quad4_jel,
        string? f11, string? f11_jel, string? f12, string? f12_jel,
        string? f13, string? f13_jel, string? f14, string? f14_jel,
        string? f15, string? f15_jel, string? f16, string? f16_jel,
        string? f17, string? f17_jel, string? f18, string? f18_jel,
        string? f21, string? f21_jel, string? f22, string? f22_jel,
        string? f23, string? f23_jel, string? f24, string? f24_jel,
        string? f25, string? f25_jel, string? f26, string? f26_jel,
        string? f27, string? f27_jel, string? f28, string? f28_jel,
        string? f31, string? f31_jel, string? f32, string? f32_jel,
        string? f33, string? f33_jel, string? f34, string? f34_jel,
        string? f35, string? f35_jel, string? f36, string? f36_jel,
        string? f37, string? f37_jel, string? f38, string? f38_jel,
        string? f41, string? f41_jel, string? f42, string? f42_jel,
        string? f43, string? f43_jel, string? f44, string? f44_jel,
        string? f45, string? f45_jel, string? f46, string? f46_jel,
        string? f47, string? f47_jel, string? f48, string? f48_jel,
        string? also, string? also_jel,
        decimal ID_FOGTERKEP, DateTime DATUM, decimal FI_KEZELO, decimal FI_HISTORY,
        string? FI_FOGERZEKENYSEG, string? FI_FOGSZIN,
        string s11_jel, string s12_jel, string s13_jel, string s14_jel,
        string s15_jel, string s16_jel, string s17_jel, string s18_jel,
        string s21_jel, string s22_jel, string s23_jel, string s24_jel,
        string s25_jel, string s26_jel, string s27_jel, string s28_jel,
        string s31_jel, string s32_jel, string s33_jel, string s34_jel,
        string s35_jel, string s36_jel, string s37_jel, string s38_jel,
        string s41_jel, string s42_jel, string s43_jel, string s44_jel,
        string s45_jel, string s46_jel, string s47_jel, string s48_jel)
    {
        // Plain copy with no defaulting, so a null argument stays null on the record.
        this.felso = felso;
        this.felso_jel = felso_jel;
        this.quad1 = quad1;
        this.quad1_jel = quad1_jel;
        this.quad2 = quad2;
        this.quad2_jel = quad2_jel;
        this.quad3 = quad3;
        this.quad3_jel = quad3_jel;
        this.quad4 = quad4;
        this.quad4_jel = quad4_jel;
        this.f11 = f11;
        this.f11_jel = f11_jel;
        this.f12 = f12;
        this.f12_jel = f12_jel;
        this.f13 = f13;
        this.f13_jel = f13_jel;
        this.f14 = f14;
        this.f14_jel = f14_jel;
        this.f15 = f15;
        this.f15_jel = f15_jel;
        this.f16 = f16;
        this.f16_jel = f16_jel;
        this.f17 = f17;
        this.f17_jel = f17_jel;
        this.f18 = f18;
        this.f18_jel = f18_jel;
        this.f21 = f21;
        this.f21_jel = f21_jel;
        this.f22 = f22;
        this.f22_jel = f22_jel;
        this.f23 = f23;
        this.f23_jel = f23_jel;
        this.f24 = f24;
        this.f24_jel = f24_jel;
        this.f25 = f25;
        this.f25_jel = f25_jel;
        this.f26 = f26;
        this.f26_jel = f26_jel;
        this.f27 = f27;
        this.f27_jel = f27_jel;
        this.f28 = f28;
        this.f28_jel = f28_jel;
        this.f31 = f31;
        this.f31_jel = f31_jel;
        this.f32 = f32;
        this.f32_jel = f32_jel;
        this.f33 = f33;
        this.f33_jel = f33_jel;
        this.f34 = f34;
        this.f34_jel = f34_jel;
        this.f35 = f35;
        this.f35_jel = f35_jel;
        this.f36 = f36;
        this.f36_jel = f36_jel;
        this.f37 = f37;
        this.f37_jel = f37_jel;
        this.f38 = f38;
        this.f38_jel = f38_jel;
        this.f41 = f41;
        this.f41_jel = f41_jel;
        this.f42 = f42;
        this.f42_jel = f42_jel;
        this.f43 = f43;
        this.f43_jel = f43_jel;
        this.f44 = f44;
        this.f44_jel = f44_jel;
        this.f45 = f45;
        this.f45_jel = f45_jel;
        this.f46 = f46;
        this.f46_jel = f46_jel;
        this.f47 = f47;
        this.f47_jel = f47_jel;
        this.f48 = f48;
        this.f48_jel = f48_jel;
        this.also = also;
        this.also_jel = also_jel;
        this.ID_FOGTERKEP = ID_FOGTERKEP;
        this.DATUM = DATUM;
        this.FI_KEZELO = FI_KEZELO;
        this.FI_HISTORY = FI_HISTORY;
        this.FI_FOGERZEKENYSEG = FI_FOGERZEKENYSEG;
        this.FI_FOGSZIN = FI_FOGSZIN;
        this.s11_jel = s11_jel;
        this.s12_jel = s12_jel;
        this.s13_jel = s13_jel;
        this.s14_jel = s14_jel;
        this.s15_jel = s15_jel;
        this.s16_jel = s16_jel;
        this.s17_jel = s17_jel;
        this.s18_jel = s18_jel;
        this.s21_jel = s21_jel;
        this.s22_jel = s22_jel;
        this.s23_jel = s23_jel;
        this.s24_jel = s24_jel;
        this.s25_jel = s25_jel;
        this.s26_jel = s26_jel;
        this.s27_jel = s27_jel;
        this.s28_jel = s28_jel;
        this.s31_jel = s31_jel;
        this.s32_jel = s32_jel;
        this.s33_jel = s33_jel;
        this.s34_jel = s34_jel;
        this.s35_jel = s35_jel;
        this.s36_jel = s36_jel;
        this.s37_jel = s37_jel;
        this.s38_jel = s38_jel;
        this.s41_jel = s41_jel;
        this.s42_jel = s42_jel;
        this.s43_jel = s43_jel;
        this.s44_jel = s44_jel;
        this.s45_jel = s45_jel;
        this.s46_jel = s46_jel;
        this.s47_jel = s47_jel;
        this.s48_jel = s48_jel;
    }

    /// <summary>
    /// The properties are init-only, so a chart cannot change after it is built; a with-expression
    /// gives an altered copy. Record equality compares every one of these values.
    /// </summary>
    public string?  felso              {get;init;} 
    public string?  felso_jel     {get;init;}
    public string?  quad1          {get;init;} 
    public string?  quad1_jel 
    {get;init;}
    public string?  quad2          {get;init;} 
    public string?  quad2_jel 
    {get;init;}
    public string?  quad3          {get;init;} 
    public string?  quad3_jel 
    {get;init;}
    public string?  quad4          {get;init;} 
    public string?  quad4_jel 
    {get;init;}
    public string?  f11          {get;init;} 
    public string?  f11_jel 
    {get;init;}
    public string?  f12          {get;init;} 
    public string?  f12_jel 
    {get;init;}
    public string?  f13          {get;init;} 
    public string?  f13_jel 
    {get;init;}
    public string?  f14          {get;init;} 
    public string?  f14_jel 
    {get;init;}
    public string?  f15          {get;init;} 
    public string?  f15_jel 
    {get;init;}
    public string?  f16          {get;init;} 
    public string?  f16_jel 
    {get;init;}
    public string?  f17          {get;init;} 
    public string?  f17_jel 
    {get;init;}
    }
    }
}

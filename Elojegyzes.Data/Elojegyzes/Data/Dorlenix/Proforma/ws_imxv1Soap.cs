/*
 * Declares the WCF service contract for a remote SOAP service that covers partners, pro forma and
 * regular invoices, payments and several master-data lists. Each operation is asynchronous and
 * returns a Task of its own response type. A call is sent with the Action given in its attribute.
 * ReplyAction "*" makes every operation accept a reply whatever its action header is. Most inputs
 * are plain strings, with XML documents passed as strings. The parameters typed int?, bool?,
 * decimal? or DateTime? let a caller pass null instead of a value.
 */
namespace Elojegyzes.Data.Dorlenix.Proforma {

    /// <summary>
    /// Service contract of the Dorlenix SOAP 1.1 service that ws_imxv1SoapClient calls; Actions are http://tempurl.org/&lt;operation&gt;.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempurl.org", ConfigurationName="Elojegyzes.Data.Dorlenix.Proforma.ws_imxv1Soap")]
    public interface ws_imxv1Soap {

        /// <summary>
        /// Takes no arguments and returns a bare string rather than one of the wrapper result types
        /// the other operations use.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/getversion", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getversionAsync();

        /// <summary>
        /// The partner travels as an XML string, not as a typed object, so its layout is fixed only
        /// by the remote side; the contract just passes the text through.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_create", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_create> partner_createAsync(string partnerxml, string azonosito);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_get", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_get> partner_getAsync(string azonosito);

        /// <summary>
        /// partnerid is int? and may be sent as null. The reply is the generic n_webresult, which
        /// proforma_sztorno and partner_set_eszamla also return.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_set_azon", ReplyAction="*")]
        System.Threading.Tasks.Task<n_webresult> partner_set_azonAsync(int? partnerid, string azonosito);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/penzugy_munkaszam_attekinto", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_penzugyi_attekinto> penzugy_munkaszam_attekintoAsync(string munkaszam);

        /// <summary>
        /// set_nyomtatva is the only bool? parameter in the contract. szamla_pdf, proforma_pdf and
        /// eszamla_pdf all reply with the same wsr_pdf type, so one reader handles all three.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/szamla_pdf", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_pdf> szamla_pdfAsync(string szamlaszam, bool? set_nyomtatva);

        /// <summary>
        /// szamla_szamlaz, szamla_sztorno and proforma_szamlaz share the reply type wsr_szamla, so
        /// their results are read the same way.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/szamla_szamlaz", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_szamla> szamla_szamlazAsync(string proforma_xml);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/szamla_sztorno", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_szamla> szamla_sztornoAsync(string szamlaszam);

        /// <summary>
        /// Like szamla_szamlaz, takes the whole document as one XML string in proforma_xml. The
        /// later calls on the same item take only the short azon string.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_create", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_proforma_create> proforma_createAsync(string proforma_xml);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_get_statusz", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_proforma_get_statusz> proforma_get_statuszAsync(string azon);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_pdf", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_pdf> proforma_pdfAsync(string azon);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_sztorno", ReplyAction="*")]
        System.Threading.Tasks.Task<n_webresult> proforma_sztornoAsync(string azon);

        /// <summary>
        /// Takes the ArrayOfString wrapper rather than a single string, so several azon values go
        /// in one call. proforma_nyitott returns the same wsr_profinfo.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_profinfo", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_profinfo> proforma_profinfoAsync(ArrayOfString azon);

        /// <summary>
        /// The torzs_ operations take no parameters and each returns its own result type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_afa", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_afa> torzs_afaAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_fizmod", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_fizmod> torzs_fizmodAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_alternativ_fizmod", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_alternativ_fizmod> torzs_alternativ_fizmodAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_szolgaltatas_jegyzek", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_szolgaltatas_jegyzek> torzs_szolgaltatas_jegyzekAsync();

        /// <summary>
        /// One of several partner lookups, by azonosito, adoszam, id or nev. All of them, and
        /// partner_valtozas too, reply with wsr_partner_get.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_get_by_adoszam", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_adoszamAsync(string adoszamtip, string adoszam, string orszag);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_bankszamla", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_bankszamla> torzs_bankszamlaAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/eszamla_pdf", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_pdf> eszamla_pdfAsync(string szamlaszam);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/torzs_egyseg", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_torzs_egyseg> torzs_egysegAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_get_by_id", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_idAsync(int? id);

        /// <summary>
        /// The only operation with offset and limit parameters. Together with datumtol and datumig,
        /// all four are nullable, so any of them can be left as null.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_valtozas", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_get> partner_valtozasAsync(string valtozas_tipus, string azonosito_van, System.DateTime? datumtol, System.DateTime? datumig, int? offset, int? limit);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_get_by_nev", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_nevAsync(string nev);

        /// <summary>
        /// Takes nine scalar values. The _szamlas variant below has the same list except that
        /// szamlaszam is an ArrayOfString instead of one string.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/penzugy_afiz_elfogadas", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_afiz_elfogadas> penzugy_afiz_elfogadasAsync(string fizetes_mod, string tranzakcio_kod, string terminal_kod, decimal? osszeg, System.DateTime? trdatum, string hivatkozasi_szam, string megjegyzes, string egysegkod, string szamlaszam);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/navinfo_get", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_navinfo_get> navinfo_getAsync(string adoszam);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/getiktfile", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_getiktfile> getiktfileAsync(int? file_id);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_szamlaz", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_szamla> proforma_szamlazAsync(string proforma_azon);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/partner_set_eszamla", ReplyAction="*")]
        System.Threading.Tasks.Task<n_webresult> partner_set_eszamlaAsync(int? partnerid, string email);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/penzugy_afiz_elfogadas_szamlas", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_afiz_elfogadas> penzugy_afiz_elfogadas_szamlasAsync(string fizetes_mod, string tranzakcio_kod, string terminal_kod, decimal? osszeg, System.DateTime? trdatum, string hivatkozasi_szam, string megjegyzes, string egysegkod, ArrayOfString szamlaszam);

        /// <summary>
        /// Mixes an int?, a string and a DateTime?, and reuses wsr_profinfo as its reply.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempurl.org/proforma_nyitott", ReplyAction="*")]
        System.Threading.Tasks.Task<wsr_profinfo> proforma_nyitottAsync(int? partnerid, string egyseg, System.DateTime? datumtol);
    }
}

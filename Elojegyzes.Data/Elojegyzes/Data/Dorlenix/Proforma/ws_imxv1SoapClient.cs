#pragma warning disable 1591

namespace Elojegyzes.Data.Dorlenix.Proforma {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ws_imxv1SoapClient : System.ServiceModel.ClientBase<ws_imxv1Soap>, ws_imxv1Soap {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ws_imxv1SoapClient"/> class.
        /// </summary>
        public ws_imxv1SoapClient(EndpointConfiguration endpointConfiguration) : 
                base(ws_imxv1SoapClient.GetBindingForEndpoint(endpointConfiguration), ws_imxv1SoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ws_imxv1SoapClient"/> class.
        /// </summary>
        public ws_imxv1SoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(ws_imxv1SoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ws_imxv1SoapClient"/> class.
        /// </summary>
        public ws_imxv1SoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(ws_imxv1SoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ws_imxv1SoapClient"/> class.
        /// </summary>
        public ws_imxv1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<string> getversionAsync() {
            return base.Channel.getversionAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_partner_create> partner_createAsync(string partnerxml, string azonosito) {
            return base.Channel.partner_createAsync(partnerxml, azonosito);
        }
        
        public System.Threading.Tasks.Task<wsr_partner_get> partner_getAsync(string azonosito) {
            return base.Channel.partner_getAsync(azonosito);
        }
        
        public System.Threading.Tasks.Task<n_webresult> partner_set_azonAsync(int? partnerid, string azonosito) {
            return base.Channel.partner_set_azonAsync(partnerid, azonosito);
        }
        
        public System.Threading.Tasks.Task<wsr_penzugyi_attekinto> penzugy_munkaszam_attekintoAsync(string munkaszam) {
            return base.Channel.penzugy_munkaszam_attekintoAsync(munkaszam);
        }
        
        public System.Threading.Tasks.Task<wsr_pdf> szamla_pdfAsync(string szamlaszam, bool? set_nyomtatva) {
            return base.Channel.szamla_pdfAsync(szamlaszam, set_nyomtatva);
        }
        
        public System.Threading.Tasks.Task<wsr_szamla> szamla_szamlazAsync(string proforma_xml) {
            return base.Channel.szamla_szamlazAsync(proforma_xml);
        }
        
        public System.Threading.Tasks.Task<wsr_szamla> szamla_sztornoAsync(string szamlaszam) {
            return base.Channel.szamla_sztornoAsync(szamlaszam);
        }
        
        public System.Threading.Tasks.Task<wsr_proforma_create> proforma_createAsync(string proforma_xml) {
            return base.Channel.proforma_createAsync(proforma_xml);
        }
        
        public System.Threading.Tasks.Task<wsr_proforma_get_statusz> proforma_get_statuszAsync(string azon) {
            return base.Channel.proforma_get_statuszAsync(azon);
        }
        
        public System.Threading.Tasks.Task<wsr_pdf> proforma_pdfAsync(string azon) {
            return base.Channel.proforma_pdfAsync(azon);
        }
        
        public System.Threading.Tasks.Task<n_webresult> proforma_sztornoAsync(string azon) {
            return base.Channel.proforma_sztornoAsync(azon);
        }
        
        public System.Threading.Tasks.Task<wsr_profinfo> proforma_profinfoAsync(ArrayOfString azon) {
            return base.Channel.proforma_profinfoAsync(azon);
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_afa> torzs_afaAsync() {
            return base.Channel.torzs_afaAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_fizmod> torzs_fizmodAsync() {
            return base.Channel.torzs_fizmodAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_alternativ_fizmod> torzs_alternativ_fizmodAsync() {
            return base.Channel.torzs_alternativ_fizmodAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_szolgaltatas_jegyzek> torzs_szolgaltatas_jegyzekAsync() {
            return base.Channel.torzs_szolgaltatas_jegyzekAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_adoszamAsync(string adoszamtip, string adoszam, string orszag) {
            return base.Channel.partner_get_by_adoszamAsync(adoszamtip, adoszam, orszag);
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_bankszamla> torzs_bankszamlaAsync() {
            return base.Channel.torzs_bankszamlaAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_pdf> eszamla_pdfAsync(string szamlaszam) {
            return base.Channel.eszamla_pdfAsync(szamlaszam);
        }
        
        public System.Threading.Tasks.Task<wsr_torzs_egyseg> torzs_egysegAsync() {
            return base.Channel.torzs_egysegAsync();
        }
        
        public System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_idAsync(int? id) {
            return base.Channel.partner_get_by_idAsync(id);
        }
        
        public System.Threading.Tasks.Task<wsr_partner_get> partner_valtozasAsync(string valtozas_tipus, string azonosito_van, System.DateTime? datumtol, System.DateTime? datumig, int? offset, int? limit) {
            return base.Channel.partner_valtozasAsync(valtozas_tipus, azonosito_van, datumtol, datumig, offset, limit);
        }
        
        public System.Threading.Tasks.Task<wsr_partner_get> partner_get_by_nevAsync(string nev) {
            return base.Channel.partner_get_by_nevAsync(nev);
        }
        
        public System.Threading.Tasks.Task<wsr_afiz_elfogadas> penzugy_afiz_elfogadasAsync(string fizetes_mod, string tranzakcio_kod, string terminal_kod, decimal? osszeg, System.DateTime? trdatum, string hivatkozasi_szam, string megjegyzes, string egysegkod, string szamlaszam) {
            return base.Channel.penzugy_afiz_elfogadasAsync(fizetes_mod, tranzakcio_kod, terminal_kod, osszeg, trdatum, hivatkozasi_szam, megjegyzes, egysegkod, szamlaszam);
        }
        
        public System.Threading.Tasks.Task<wsr_navinfo_get> navinfo_getAsync(string adoszam) {
            return base.Channel.navinfo_getAsync(adoszam);
        }
        
        public System.Threading.Tasks.Task<wsr_getiktfile> getiktfileAsync(int? file_id) {
            return base.Channel.getiktfileAsync(file_id);
        }
        
        public System.Threading.Tasks.Task<wsr_szamla> proforma_szamlazAsync(string proforma_azon) {
            return base.Channel.proforma_szamlazAsync(proforma_azon);
        }
        
        public System.Threading.Tasks.Task<n_webresult> partner_set_eszamlaAsync(int? partnerid, string email) {
            return base.Channel.partner_set_eszamlaAsync(partnerid, email);
        }
        
        public System.Threading.Tasks.Task<wsr_afiz_elfogadas> penzugy_afiz_elfogadas_szamlasAsync(string fizetes_mod, string tranzakcio_kod, string terminal_kod, decimal? osszeg, System.DateTime? trdatum, string hivatkozasi_szam, string megjegyzes, string egysegkod, ArrayOfString szamlaszam) {
            return base.Channel.penzugy_afiz_elfogadas_szamlasAsync(fizetes_mod, tranzakcio_kod, terminal_kod, osszeg, trdatum, hivatkozasi_szam, megjegyzes, egysegkod, szamlaszam);
        }
        
        public System.Threading.Tasks.Task<wsr_profinfo> proforma_nyitottAsync(int? partnerid, string egyseg, System.DateTime? datumtol) {
            return base.Channel.proforma_nyitottAsync(partnerid, egyseg, datumtol);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.ws_imx_v1Soap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.ws_imx_v1Soap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpTransportBindingElement httpBindingElement = new System.ServiceModel.Channels.HttpTransportBindingElement();
                httpBindingElement.AllowCookies = true;
                httpBindingElement.MaxBufferSize = int.MaxValue;
                httpBindingElement.MaxReceivedMessageSize = 2147483647;
                result.Elements.Add(httpBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.ws_imx_v1Soap)) {
                return new System.ServiceModel.EndpointAddress("http://devhost.example/fejlesztes/imx/ws_imx.v1.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.ws_imx_v1Soap12)) {
                return new System.ServiceModel.EndpointAddress("http://devhost.example/fejlesztes/imx/ws_imx.v1.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            ws_imx_v1Soap,
            
            ws_imx_v1Soap12,
        }
    }
}

#pragma warning restore 1591

namespace Elojegyzes.Data.Dorlenix.Proforma {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Elojegyzes.Data.Dorlenix.Proforma;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_partner_create", Namespace="http://tempurl.org")]
    public class wsr_partner_create
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private int? partneridField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int? partnerid
        {
            get
            {
                return this.partneridField;
            }
            set
            {
                this.partneridField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_partner_get", Namespace="http://tempurl.org")]
    public class wsr_partner_get
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_partner_get resultField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ArrayOfWstr_partner_get result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_partner_get", Namespace="http://tempurl.org", ItemName="wstr_partner_get")]
    public class ArrayOfWstr_partner_get : System.Collections.Generic.List<wstr_partner_get> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_partner_get", Namespace="http://tempurl.org")]
    public class wstr_partner_get
    {
        private int? idField;
        private string nevField;
        private string tipusField;
        private string azonositoField;
        private string orszagField;
        private string adoszamtipField;
        private string adoszamField;
        private string emailField;
        private string ervenyesField;
        private string pxmlField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int? id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string nev
        {
            get
            {
                return this.nevField;
            }
            set
            {
                this.nevField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string tipus
        {
            get
            {
                return this.tipusField;
            }
            set
            {
                this.tipusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string azonosito
        {
            get
            {
                return this.azonositoField;
            }
            set
            {
                this.azonositoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string orszag
        {
            get
            {
                return this.orszagField;
            }
            set
            {
                this.orszagField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string adoszamtip
        {
            get
            {
                return this.adoszamtipField;
            }
            set
            {
                this.adoszamtipField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public string adoszam
        {
            get
            {
                return this.adoszamField;
            }
            set
            {
                this.adoszamField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public string email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string ervenyes
        {
            get
            {
                return this.ervenyesField;
            }
            set
            {
                this.ervenyesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public string pxml
        {
            get
            {
                return this.pxmlField;
            }
            set
            {
                this.pxmlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="n_webresult", Namespace="http://tempurl.org")]
    public class n_webresult
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_penzugyi_attekinto", Namespace="http://tempurl.org")]
    public class wsr_penzugyi_attekinto
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_szamla_info szamlaField;
        
        private ArrayOfWstr_proforma_info proformaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ArrayOfWstr_szamla_info szamla
        {
            get
            {
                return this.szamlaField;
            }
            set
            {
                this.szamlaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public ArrayOfWstr_proforma_info proforma
        {
            get
            {
                return this.proformaField;
            }
            set
            {
                this.proformaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_szamla_info", Namespace="http://tempurl.org", ItemName="wstr_szamla_info")]
    public class ArrayOfWstr_szamla_info : System.Collections.Generic.List<wstr_szamla_info>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_proforma_info", Namespace="http://tempurl.org", ItemName="wstr_proforma_info")]
    public class ArrayOfWstr_proforma_info : System.Collections.Generic.List<wstr_proforma_info>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_szamla_info", Namespace="http://tempurl.org")]
    public class wstr_szamla_info
    {
        private string szamlaszamField;
        
        private string egyebazonField;
        
        private string sztornoField;
        
        private string jellegField;
        
        private int? partner_idField;
        
        private string partner_nevField;
        
        private decimal? devnetosszegField;
        
        private decimal? devosszegField;
        
        private string devizaField;
        
        private decimal? egyenlegField;
        
        private decimal? jovairhatoField;
        
        private System.DateTime? kiallitasField;
        
        private System.DateTime? teljesitesField;
        
        private System.DateTime? fizetes_hataridoField;
        
        private bool? eszamlaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string szamlaszam
        {
            get
            {
                return this.szamlaszamField;
            }
            set
            {
                this.szamlaszamField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string egyebazon
        {
            get
            {
                return this.egyebazonField;
            }
            set
            {
                this.egyebazonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string sztorno
        {
            get
            {
                return this.sztornoField;
            }
            set
            {
                this.sztornoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string jelleg
        {
            get
            {
                return this.jellegField;
            }
            set
            {
                this.jellegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int? partner_id
        {
            get
            {
                return this.partner_idField;
            }
            set
            {
                this.partner_idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string partner_nev
        {
            get
            {
                return this.partner_nevField;
            }
            set
            {
                this.partner_nevField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public decimal? devnetosszeg
        {
            get
            {
                return this.devnetosszegField;
            }
            set
            {
                this.devnetosszegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal? devosszeg
        {
            get
            {
                return this.devosszegField;
            }
            set
            {
                this.devosszegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string deviza
        {
            get
            {
                return this.devizaField;
            }
            set
            {
                this.devizaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public decimal? egyenleg
        {
            get
            {
                return this.egyenlegField;
            }
            set
            {
                this.egyenlegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public decimal? jovairhato
        {
            get
            {
                return this.jovairhatoField;
            }
            set
            {
                this.jovairhatoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.DateTime? kiallitas
        {
            get
            {
                return this.kiallitasField;
            }
            set
            {
                this.kiallitasField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.DateTime? teljesites
        {
            get
            {
                return this.teljesitesField;
            }
            set
            {
                this.teljesitesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.DateTime? fizetes_hatarido
        {
            get
            {
                return this.fizetes_hataridoField;
            }
            set
            {
                this.fizetes_hataridoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public bool? eszamla
        {
            get
            {
                return this.eszamlaField;
            }
            set
            {
                this.eszamlaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_proforma_info", Namespace="http://tempurl.org")]
    public class wstr_proforma_info
    {
        private string azonField;
        
        private string statuszField;
        
        private string jellegField;
        
        private int? partner_idField;
        
        private string partner_nevField;
        
        private decimal? devosszegField;
        
        private string devizaField;
        
        private System.DateTime? kiallitasField;
        
        private System.DateTime? teljesitesField;
        
        private System.DateTime? fizetes_hataridoField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string azon
        {
            get
            {
                return this.azonField;
            }
            set
            {
                this.azonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string jelleg
        {
            get
            {
                return this.jellegField;
            }
            set
            {
                this.jellegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int? partner_id
        {
            get
            {
                return this.partner_idField;
            }
            set
            {
                this.partner_idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string partner_nev
        {
            get
            {
                return this.partner_nevField;
            }
            set
            {
                this.partner_nevField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public decimal? devosszeg
        {
            get
            {
                return this.devosszegField;
            }
            set
            {
                this.devosszegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public string deviza
        {
            get
            {
                return this.devizaField;
            }
            set
            {
                this.devizaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.DateTime? kiallitas
        {
            get
            {
                return this.kiallitasField;
            }
            set
            {
                this.kiallitasField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.DateTime? teljesites
        {
            get
            {
                return this.teljesitesField;
            }
            set
            {
                this.teljesitesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.DateTime? fizetes_hatarido
        {
            get
            {
                return this.fizetes_hataridoField;
            }
            set
            {
                this.fizetes_hataridoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_pdf", Namespace="http://tempurl.org")]
    public class wsr_pdf
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private byte[] pdfdataField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public byte[] pdfdata
        {
            get
            {
                return this.pdfdataField;
            }
            set
            {
                this.pdfdataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_szamla", Namespace="http://tempurl.org")]
    public class wsr_szamla
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private wstr_szamla_info szamlaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public wstr_szamla_info szamla
        {
            get
            {
                return this.szamlaField;
            }
            set
            {
                this.szamlaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_proforma_create", Namespace="http://tempurl.org")]
    public class wsr_proforma_create
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private int? proformaidField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int? proformaid
        {
            get
            {
                return this.proformaidField;
            }
            set
            {
                this.proformaidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_proforma_get_statusz", Namespace="http://tempurl.org")]
    public class wsr_proforma_get_statusz
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private string proforma_statuszField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string proforma_statusz
        {
            get
            {
                return this.proforma_statuszField;
            }
            set
            {
                this.proforma_statuszField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://tempurl.org", ItemName="string")]
    public class ArrayOfString : System.Collections.Generic.List<string> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_profinfo", Namespace="http://tempurl.org")]
    public class wsr_profinfo
    {
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_proforma_info listaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public short? statusz
        {
            get
            {
                return this.statuszField;
            }
            set
            {
                this.statuszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string hibauzenet
        {
            get
            {
                return this.hibauzenetField;
            }
            set
            {
                this.hibauzenetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string hibakod
        {
            get
            {
                return this.hibakodField;
            }
            set
            {
                this.hibakodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public ArrayOfWstr_proforma_info lista
        {
            get
            {
                return this.listaField;
            }
            set
            {
                this.listaField = value;
            }
        }
    }
}

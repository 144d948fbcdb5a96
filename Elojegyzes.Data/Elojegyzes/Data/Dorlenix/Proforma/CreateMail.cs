using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace Elojegyzes.Data.Dorlenix.Proforma
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_afa", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_afa
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_afa resultField;
        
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
        public ArrayOfWstr_afa result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_afa", Namespace="http://tempurl.org", ItemName="wstr_afa")]
    public partial class ArrayOfWstr_afa : System.Collections.Generic.List<wstr_afa>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_afa", Namespace="http://tempurl.org")]
    public partial class wstr_afa
    {
        
        private string idField;
        
        private decimal? szazalekField;
        
        private string kategoriaField;
        
        private string jellegField;
        
        private string zaradekField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string id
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
        public decimal? szazalek
        {
            get
            {
                return this.szazalekField;
            }
            set
            {
                this.szazalekField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string kategoria
        {
            get
            {
                return this.kategoriaField;
            }
            set
            {
                this.kategoriaField = value;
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
        public string zaradek
        {
            get
            {
                return this.zaradekField;
            }
            set
            {
                this.zaradekField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_fizmod", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_fizmod
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_fizmod resultField;
        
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
        public ArrayOfWstr_fizmod result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_fizmod", Namespace="http://tempurl.org", ItemName="wstr_fizmod")]
    public partial class ArrayOfWstr_fizmod : System.Collections.Generic.List<wstr_fizmod>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_fizmod", Namespace="http://tempurl.org")]
    public partial class wstr_fizmod
    {
        
        private string idField;
        
        private string nevField;
        
        private string idegennevField;
        
        private string hataridotipusField;
        
        private int? hataridoField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string id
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string idegennev
        {
            get
            {
                return this.idegennevField;
            }
            set
            {
                this.idegennevField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string hataridotipus
        {
            get
            {
                return this.hataridotipusField;
            }
            set
            {
                this.hataridotipusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int? hatarido
        {
            get
            {
                return this.hataridoField;
            }
            set
            {
                this.hataridoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_alternativ_fizmod", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_alternativ_fizmod
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_alternativ_fizmod resultField;
        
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
        public ArrayOfWstr_alternativ_fizmod result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_alternativ_fizmod", Namespace="http://tempurl.org", ItemName="wstr_alternativ_fizmod")]
    public partial class ArrayOfWstr_alternativ_fizmod : System.Collections.Generic.List<wstr_alternativ_fizmod>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_alternativ_fizmod", Namespace="http://tempurl.org")]
    public partial class wstr_alternativ_fizmod
    {
        
        private string idField;
        
        private string nevField;
        
        private string devizaField;
        
        private string tipusField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string id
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_szolgaltatas_jegyzek", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_szolgaltatas_jegyzek
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_szolgaltatas_jegyzek resultField;
        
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
        public ArrayOfWstr_szolgaltatas_jegyzek result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_szolgaltatas_jegyzek", Namespace="http://tempurl.org", ItemName="wstr_szolgaltatas_jegyzek")]
    public partial class ArrayOfWstr_szolgaltatas_jegyzek : System.Collections.Generic.List<wstr_szolgaltatas_jegyzek>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_szolgaltatas_jegyzek", Namespace="http://tempurl.org")]
    public partial class wstr_szolgaltatas_jegyzek
    {
        
        private int? idField;
        
        private string kulso_azonositoField;
        
        private string kategoriaField;
        
        private string tetelszovegField;
        
        private string idegennyelvu_szovegField;
        
        private string afaField;
        
        private bool? egysegarasField;
        
        private decimal? egysegarField;
        
        private string meeField;
        
        private string szjkodField;
        
        private bool? atharitottField;
        
        private string kontirField;
        
        private string megjegyzesField;
        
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
        public string kulso_azonosito
        {
            get
            {
                return this.kulso_azonositoField;
            }
            set
            {
                this.kulso_azonositoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string kategoria
        {
            get
            {
                return this.kategoriaField;
            }
            set
            {
                this.kategoriaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string tetelszoveg
        {
            get
            {
                return this.tetelszovegField;
            }
            set
            {
                this.tetelszovegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string idegennyelvu_szoveg
        {
            get
            {
                return this.idegennyelvu_szovegField;
            }
            set
            {
                this.idegennyelvu_szovegField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string afa
        {
            get
            {
                return this.afaField;
            }
            set
            {
                this.afaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool? egysegaras
        {
            get
            {
                return this.egysegarasField;
            }
            set
            {
                this.egysegarasField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal? egysegar
        {
            get
            {
                return this.egysegarField;
            }
            set
            {
                this.egysegarField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string mee
        {
            get
            {
                return this.meeField;
            }
            set
            {
                this.meeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public string szjkod
        {
            get
            {
                return this.szjkodField;
            }
            set
            {
                this.szjkodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public bool? atharitott
        {
            get
            {
                return this.atharitottField;
            }
            set
            {
                this.atharitottField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public string kontir
        {
            get
            {
                return this.kontirField;
            }
            set
            {
                this.kontirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public string megjegyzes
        {
            get
            {
                return this.megjegyzesField;
            }
            set
            {
                this.megjegyzesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_bankszamla", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_bankszamla
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_bankszamla resultField;
        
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
        public ArrayOfWstr_bankszamla result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_bankszamla", Namespace="http://tempurl.org", ItemName="wstr_bankszamla")]
    public partial class ArrayOfWstr_bankszamla : System.Collections.Generic.List<wstr_bankszamla>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_bankszamla", Namespace="http://tempurl.org")]
    public partial class wstr_bankszamla
    {
        
        private int? idField;
        
        private string kodField;
        
        private string nevField;
        
        private string szamlaszamField;
        
        private string devizaField;
        
        private string egysegkodField;
        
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
        public string kod
        {
            get
            {
                return this.kodField;
            }
            set
            {
                this.kodField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string egysegkod
        {
            get
            {
                return this.egysegkodField;
            }
            set
            {
                this.egysegkodField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_torzs_egyseg", Namespace="http://tempurl.org")]
    public partial class wsr_torzs_egyseg
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private ArrayOfWstr_egyseg resultField;
        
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
        public ArrayOfWstr_egyseg result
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_egyseg", Namespace="http://tempurl.org", ItemName="wstr_egyseg")]
    public partial class ArrayOfWstr_egyseg : System.Collections.Generic.List<wstr_egyseg>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_egyseg", Namespace="http://tempurl.org")]
    public partial class wstr_egyseg
    {
        
        private int? idField;
        
        private string kodField;
        
        private string nevField;
        
        private bool? ervenyesField;
        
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
        public string kod
        {
            get
            {
                return this.kodField;
            }
            set
            {
                this.kodField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool? ervenyes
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_afiz_elfogadas", Namespace="http://tempurl.org")]
    public partial class wsr_afiz_elfogadas
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private string bizonylatszamField;
        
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
        public string bizonylatszam
        {
            get
            {
                return this.bizonylatszamField;
            }
            set
            {
                this.bizonylatszamField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wsr_navinfo_get", Namespace="http://tempurl.org")]
    public partial class wsr_navinfo_get
    {
        
        private short? statuszField;
        
        private string hibauzenetField;
        
        private string hibakodField;
        
        private string nevField;
        
        private string adoszamField;
        
        private bool? ervenyesField;
        
        private string rovidnevField;
        
        private string csoportos_adoszamField;
        
        private string gazdasagi_tipusField;
        
        private ArrayOfWstr_navcim cimField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool? ervenyes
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public string rovidnev
        {
            get
            {
                return this.rovidnevField;
            }
            set
            {
                this.rovidnevField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public string csoportos_adoszam
        {
            get
            {
                return this.csoportos_adoszamField;
            }
            set
            {
                this.csoportos_adoszamField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string gazdasagi_tipus
        {
            get
            {
                return this.gazdasagi_tipusField;
            }
            set
            {
                this.gazdasagi_tipusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public ArrayOfWstr_navcim cim
        {
            get
            {
                return this.cimField;
            }
            set
            {
                this.cimField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfWstr_navcim", Namespace="http://tempurl.org", ItemName="wstr_navcim")]
    public partial class ArrayOfWstr_navcim : System.Collections.Generic.List<wstr_navcim>
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="wstr_navcim", Namespace="http://tempurl.org")]
    public partial class wstr_navcim
    {
        
        private bool? szekhelyField;
        
        private string orszagkodField;
        
        private string regioField;
        
        private string irszField;
        
        private string helyField;
        
        private string kozter_neveField;
        
        private string kozter_jellegeField;
        
        private string hazszamField;
        
        private string epuletField;
        
        private string lepcsohazField;
        
        private string emeletField;
        
        private string ajtoField;
        
        private string hrszField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool? szekhely
        {
            get
            {
                return this.szekhelyField;
            }
            set
            {
                this.szekhelyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string orszagkod
        {
            get
            {
                return this.orszagkodField;
            }
            set
            {
                this.orszagkodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string regio
        {
            get
            {
                return this.regioField;
            }
            set
            {
                this.regioField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public string irsz
        {
            get
            {
                return this.irszField;
            }
            set
            {
                this.irszField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public string hely
        {
            get
            {
                return this.helyField;
            }
            set
            {
                this.helyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public string kozter_neve
        {
            get
            {
                return this.kozter_neveField;
            }
            set
            {
                this.kozter_neveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public string kozter_jellege
        {
            get
            {
                return this.kozter_jellegeField;
            }
            set
            {
                this.kozter_jellegeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public string hazszam
        {
            get
            {
                return this.hazszamField;
            }
            set
            {
                this.hazszamField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public string epulet
        {
            get
            {
                return this.epuletField;
            }
            set
            {
                this.epuletField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public string lepcsohaz
        {
            get
            {
                return this.lepcsohazField;
            }
            set
            {
                this.lepcsohazField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public string emelet
        {
            get
            {
                return this.emeletField;
            }
            set
            {
                this.emeletField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public string ajto
        {
            get
            {
                return this.ajtoField;
            }
            set
            {
                this.ajtoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public string hrsz
        {
            get
            {
                return this.hrszField;
            }
            set
            {
                this.hrszField = value;
            }
        }
    }
}

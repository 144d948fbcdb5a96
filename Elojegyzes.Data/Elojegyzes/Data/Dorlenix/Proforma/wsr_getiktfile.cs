namespace Elojegyzes.Data.Dorlenix.Proforma
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "wsr_getiktfile", Namespace = "http://tempurl.org")]
    public class wsr_getiktfile {

        private short? statuszField;

        private string hibauzenetField;

        private string hibakodField;

        private string nevField;

        private string tipusField;

        private int? meretField;

        private System.DateTime? feltoltveField;

        private byte[] dataField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public short? statusz {
            get {
                return this.statuszField;
            }
            set {
                this.statuszField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 1)]
        public string hibauzenet {
            get {
                return this.hibauzenetField;
            }
            set {
                this.hibauzenetField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public string hibakod {
            get {
                return this.hibakodField;
            }
            set {
                this.hibakodField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 3)]
        public string nev {
            get {
                return this.nevField;
            }
            set {
                this.nevField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 4)]
        public string tipus {
            get {
                return this.tipusField;
            }
            set {
                this.tipusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 5)]
        public int? meret {
            get {
                return this.meretField;
            }
            set {
                this.meretField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 6)]
        public System.DateTime? feltoltve {
            get {
                return this.feltoltveField;
            }
            set {
                this.feltoltveField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 7)]
        public byte[] data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
}

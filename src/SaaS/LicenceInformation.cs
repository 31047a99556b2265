/*
 * Holds one licence record exchanged through WCF data contract serialization. It has an activation
 * code, CodeTiers, a numeric ID, a type and a web key. Each setter stores the value only when it
 * differs from the current one and then raises PropertyChanged with the property's name, so bound
 * listeners hear only real changes. Unknown elements from newer contract versions are kept in
 * ExtensionData, so a round trip does not drop them.
 */
namespace DllExport.SaaS {
    using System.Runtime.Serialization;

    /// <summary>
    /// Informations sur une licence.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="LicenceInformation", Namespace="PRIVIVAN.SIWCF.SaaS.External")]
    [global::System.SerializableAttribute()]
    public partial class LicenceInformation : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Marked NonSerialized, so binary serialization leaves the extension data out. The data
        /// contract serializer still fills it through IExtensibleDataObject.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets older binary payloads without this field deserialize, and the field
        /// keeps its default value, null here.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ActivationCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodeTiersField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LicenceIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebKeyField;

        /// <summary>
        /// Browsable(false) hides this member from property grids. The serializer reads it and
        /// writes it back to keep elements the contract does not declare.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ActivationCode {
            get {
                return this.ActivationCodeField;
            }
            set {
                // Strings are compared by reference, not by content. An equal string held in a
                // different instance still gets stored and still raises PropertyChanged.
                if ((object.ReferenceEquals(this.ActivationCodeField, value) != true))
                {
                    this.ActivationCodeField = value;
                    this.RaisePropertyChanged("ActivationCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeTiers {
            get {
                return this.CodeTiersField;
            }
            set {
                if ((object.ReferenceEquals(this.CodeTiersField, value) != true))
                {
                    this.CodeTiersField = value;
                    this.RaisePropertyChanged("CodeTiers");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LicenceID {
            get {
                return this.LicenceIDField;
            }
            set {
                // Int32.Equals compares by value. Setting 5 when the field is already 5 raises
                // nothing.
                if ((this.LicenceIDField.Equals(value) != true))
                {
                    this.LicenceIDField = value;
                    this.RaisePropertyChanged("LicenceID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TypeField, value) != true))
                {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string WebKey {
            get {
                return this.WebKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.WebKeyField, value) != true))
                {
                    this.WebKeyField = value;
                    this.RaisePropertyChanged("WebKey");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local before the null check, so a listener that unsubscribes
        /// between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

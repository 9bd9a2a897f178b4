namespace SilverlightApplication3.ServiceReference1 {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="highscore", Namespace="http://www.brilevex.com/web_server")]
    public partial class highscore : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ArrayOfAchievement scoresField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public ArrayOfAchievement scores {
            get {
                return this.scoresField;
            }
            set {
                if ((object.ReferenceEquals(this.scoresField, value) != true)) {
                    this.scoresField = value;
                    this.RaisePropertyChanged("scores");
                }
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [CollectionDataContractAttribute(Name="ArrayOfAchievement", Namespace="http://www.brilevex.com/web_server", ItemName="achievement")]
    public partial class ArrayOfAchievement : System.Collections.ObjectModel.ObservableCollection<achievement> {
    }
}

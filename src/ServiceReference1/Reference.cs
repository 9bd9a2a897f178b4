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

namespace SilverlightApplication3.ServiceReference1 {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="achievement", Namespace="http://www.brilevex.com/web_server")]
    public partial class achievement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int scoreField;
        
        private int levelField;
        
        private string nameField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [DataMemberAttribute(IsRequired=true, Order=0)]
        public int score {
            get {
                return this.scoreField;
            }
            set {
                if ((this.scoreField.Equals(value) != true)) {
                    this.scoreField = value;
                    this.RaisePropertyChanged("score");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=1)]
        public int level {
            get {
                return this.levelField;
            }
            set {
                if ((this.levelField.Equals(value) != true)) {
                    this.levelField = value;
                    this.RaisePropertyChanged("level");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.brilevex.com/web_server", ConfigurationName="ServiceReference1.Service1Soap")]
    public interface Service1Soap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.brilevex.com/web_server/addscore", ReplyAction="*")]
        System.IAsyncResult Beginaddscore(int score, int level, string name, System.AsyncCallback callback, object asyncState);
        
        highscore Endaddscore(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class addscoreCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public addscoreCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public highscore Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((highscore)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class return_pathCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        public return_pathCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class Service1SoapClient : System.ServiceModel.ClientBase<Service1Soap>, Service1Soap {
        
        // The service's address: a setting, the init param score_service (see App).
        public static string address = "http://127.0.0.1:8731/Service1.asmx";
        
        private BeginOperationDelegate onBeginaddscoreDelegate;
        
        private EndOperationDelegate onEndaddscoreDelegate;
        
        private System.Threading.SendOrPostCallback onaddscoreCompletedDelegate;
        
        public Service1SoapClient() : 
                base(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(address)) {
        }
        
        public event System.EventHandler<addscoreCompletedEventArgs> addscoreCompleted;
        
        System.IAsyncResult Service1Soap.Beginaddscore(int score, int level, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginaddscore(score, level, name, callback, asyncState);
        }
        
        highscore Service1Soap.Endaddscore(System.IAsyncResult result) {
            return base.Channel.Endaddscore(result);
        }
        
        private System.IAsyncResult OnBeginaddscore(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int score = ((int)(inValues[0]));
            int level = ((int)(inValues[1]));
            string name = ((string)(inValues[2]));
            return ((Service1Soap)(this)).Beginaddscore(score, level, name, callback, asyncState);
        }
        
        private object[] OnEndaddscore(System.IAsyncResult result) {
            highscore retVal = ((Service1Soap)(this)).Endaddscore(result);
            return new object[] {
                    retVal};
        }
        
        private void OnaddscoreCompleted(object state) {
            if ((this.addscoreCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.addscoreCompleted(this, new addscoreCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void addscoreAsync(int score, int level, string name) {
            if ((this.onBeginaddscoreDelegate == null)) {
                this.onBeginaddscoreDelegate = new BeginOperationDelegate(this.OnBeginaddscore);
            }
            if ((this.onEndaddscoreDelegate == null)) {
                this.onEndaddscoreDelegate = new EndOperationDelegate(this.OnEndaddscore);
            }
            if ((this.onaddscoreCompletedDelegate == null)) {
                this.onaddscoreCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnaddscoreCompleted);
            }
            base.InvokeAsync(this.onBeginaddscoreDelegate, new object[] {
                        score,
                        level,
                        name}, this.onEndaddscoreDelegate, this.onaddscoreCompletedDelegate, null);
        }
    }
}

namespace GarmeRia.DataTransfer.Android {
    public partial class Resource {
        public partial class Style {
            
            private Style() {
            }
        }
    }
}

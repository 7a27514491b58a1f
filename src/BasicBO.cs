using System.ComponentModel;
using Domain.interfaces;

namespace Domain
{
    /// <summary>
    /// Base of every business object. The application hands in its data layer through the
    /// constructor of a derived class or the Repositorio property.
    /// </summary>
    public abstract class BasicBO : INotifyPropertyChanged
    {
        private int id;

        protected IRepositorio repositorio;

        public IRepositorio Repositorio
        {
            get => repositorio;
            set => repositorio = value;
        }

        public virtual int Id
        {
            get => id;
            set
            {
                if (id == value) return;
                id = value;
                KeyPropertyChanged(PropertyChangedArgs.Id);
            }
        }

        public virtual byte[] TimeStamp { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with shared, preallocated args.
        /// </summary>
        protected void KeyPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        protected void notify(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

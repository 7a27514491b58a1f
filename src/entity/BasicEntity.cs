/*
 * Base class for the mapped entities. It holds an Id, a row-version TimeStamp, a State, an error
 * flag and a Caption, and raises PropertyChanged from a setter only when the new value differs.
 * Setters pass a shared argument object from EventArgsCache to OnPropertyChanged. Id and TimeStamp
 * also raise a second event by name through notify. Derived entities override Id and TimeStamp
 * with their own fields and mapping attributes, and raise through the same OnPropertyChanged.
 */
using Infra.Type;
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using DataTransfer;

namespace Domain.entity
{
    public abstract class BasicEntity : INotifyPropertyChanged
    {
        #region EntityizedProperties

        int id;
        byte[] timeStamp;

        #endregion

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id != value)
                {
                    id = value;
                    // Each real change of Id raises two events: this one with the cached
                    // arguments, and a fresh "Id" event from notify on the next line.
                    OnPropertyChanged(EventArgsCache.IdPropertyChanged);
                    notify("Id");
                }
            }
        }

        public virtual byte[] TimeStamp
        {
            get
            {
                return timeStamp;
            }
            set
            {
                // This compares array references, so a new array with the same bytes still counts
                // as a change and raises both events.
                if (timeStamp != value)
                {
                    timeStamp = value;
                    OnPropertyChanged(EventArgsCache.TimeStampPropertyChanged);
                    notify("TimeStamp");
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        State _state;
        /// <summary>
        /// State, HasErrors and Caption raise only the cached event, not the second named one that
        /// Id and TimeStamp add.
        /// </summary>
        public virtual State State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(EventArgsCache.StatePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        bool _hasErrors;
        public virtual bool HasErrors
        {
            get { return _hasErrors; }
            set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    OnPropertyChanged(EventArgsCache.HasErrorsPropertyChanged);
                }
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _caption;

        public virtual string Caption
        {
            get { return _caption; }
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // change and raises the event.
                if (!string.Equals(_caption, value, StringComparison.Ordinal))
                {
                    _caption = value;
                    OnPropertyChanged(EventArgsCache.CaptionPropertyChanged);
                }
            }
        }

        protected BasicEntity()
        {
            // No handler can be attached while the constructor runs, so this assignment raises no
            // event.
            State = State.New;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void notify(string propertyName)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot lead to invoking null.
            var propertyChanged = PropertyChanged;
            if (propertyChanged == null)
                return;

            // A new argument object is built on each call, unlike OnPropertyChanged, which reuses
            // whatever instance the caller passes.
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, eventArgs);
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // This passes straight through to OnPropertyChanged, so callers can use either name to
            // the same effect.
            OnPropertyChanged(eventArgs);
        }
    }
}

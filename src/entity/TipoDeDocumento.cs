/*
 * Maps a row with a database-generated Id, a TimeStamp version column and a Tipo string. Each
 * setter raises PropertyChanged once, and only for a real change.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;

namespace Domain.entity
{
    [Table]
    public class TipoDeDocumento : BasicEntity
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _id;
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // Unlike the BasicEntity setter, this raises only the cached event and not a
                    // second event by name.
                    _id = value;
                    OnPropertyChanged(EventArgsCache.IdPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        byte[] _timeStamp;
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // This is a reference comparison on the array, so a fresh copy of the same version
                // bytes is still treated as a change.
                if (!global::System.Object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    OnPropertyChanged(EventArgsCache.TimeStampPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _tipo;
        [Column]
        public string Tipo
        {
            get { return _tipo; }
            set
            {
                // Tipo values differing only in letter case are distinct here, so such an edit is
                // stored and announced.
                if (!string.Equals(_tipo, value, StringComparison.Ordinal))
                {
                    _tipo = value;
                    OnPropertyChanged(EventArgsCache.TipoPropertyChanged);
                }
            }
        }
    }
}

/*
 * Links one IdUsuario to one IdGranja as a LINQ to SQL row with a database-generated key and a row
 * version. NomeDaGranja and NomeDoUsuario carry no ColumnAttribute, so the mapping neither loads
 * nor saves them; they hold display names only for as long as they are set on the object. Each
 * setter compares old and new values and raises only its own property on a difference; no setter
 * raises another property, since nothing here is computed.
 */
namespace Domain.entity {
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class UsuarioEmGranja : BasicEntity {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int idGranja;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int idUsuario;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDaGranja;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDoUsuario;
        public UsuarioEmGranja() {
        }
        /// <summary>
        /// The database fills this key on insert; until then it reads 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this.id;
            }
            set {
                if ((this.id != value)) {
                    this.id = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Id);
                }
            }
        }
        /// <summary>
        /// Row-version column for optimistic concurrency; a new array with equal bytes is still
        /// treated as a change, since arrays compare by reference.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this.timeStamp;
            }
            set {
                if ((global::System.Object.Equals(this.timeStamp, value) == false)) {
                    this.timeStamp = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.TimeStamp);
                }
            }
        }
        /// <summary>
        /// A plain int, so an unset link reads 0; changing it leaves NomeDaGranja as it was.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdGranja {
            get {
                return this.idGranja;
            }
            set {
                if ((this.idGranja != value)) {
                    this.idGranja = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdGranja);
                }
            }
        }
        /// <summary>
        /// Like IdGranja, a plain int that defaults to 0; changing it leaves NomeDoUsuario as it
        /// was.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdUsuario {
            get {
                return this.idUsuario;
            }
            set {
                if ((this.idUsuario != value)) {
                    this.idUsuario = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdUsuario);
                }
            }
        }
        public string NomeDaGranja {
            get {
                return this.nomeDaGranja;
            }
            set {
                // Ordinal comparison is case-sensitive and treats null and "" as different, so
                // either kind of change raises the notification.
                if ((string.Equals(this.nomeDaGranja, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDaGranja = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaGranja);
                }
            }
        }
        public string NomeDoUsuario {
            get {
                return this.nomeDoUsuario;
            }
            set {
                // Same rule as NomeDaGranja: a change from "ana" to "Ana", or from null to "",
                // raises NomeDoUsuario.
                if ((string.Equals(this.nomeDoUsuario, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDoUsuario = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDoUsuario);
                }
            }
        }
    }
}

/*
 * Holds one Banco row mapped by LINQ to SQL: Id and TimeStamp come from the database, Codigo and
 * Nome are stored columns, and CodigoENome is a label computed from them. Each setter compares the
 * new value with the stored one and calls RaisePropertyChanged only when they differ, so assigning
 * the same value raises nothing. Changing Codigo or Nome also raises CodigoENome, so anything
 * bound to the label is told to read it again.
 */
namespace Domain.entity {
    /// <summary>
    /// The table name is given explicitly here, while the other entities take theirs from the class
    /// name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Banco")]
    public class Banco : BasicEntity {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string codigo;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nome;
        public Banco() {
        }
        /// <summary>
        /// IsDbGenerated means the database assigns this key on insert, so a new Banco carries 0
        /// until it is saved.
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
        /// Row-version column for optimistic concurrency; Object.Equals on arrays compares
        /// references, so a new array with the same bytes still counts as a change.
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
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Codigo {
            get {
                return this.codigo;
            }
            set {
                // Ordinal comparison is case-sensitive, so changing only letter case still raises
                // both notifications.
                if ((string.Equals(this.codigo, value, global::System.StringComparison.Ordinal) == false)) {
                    this.codigo = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.CodigoENome);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Codigo);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome {
            get {
                return this.nome;
            }
            set {
                if ((string.Equals(this.nome, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nome = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.CodigoENome);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Nome);
                }
            }
        }
        /// <summary>
        /// String concatenation treats null as empty: Codigo "001" and Nome "Central" give "001 -
        /// Central", and a null Codigo gives " - Central".
        /// </summary>
        public string CodigoENome {
            get {
                return (this.Codigo + (" - " + this.Nome));
            }
        }
    }
}

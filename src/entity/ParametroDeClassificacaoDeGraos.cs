/*
 * Holds one ParametroDeClassificacaoDeGraos row for LINQ to SQL: a database-generated key, a row
 * version, the IdVariavel it belongs to, and the decimals Tolerancia and Desconto. Each setter
 * raises its own change only when the value differs. BOChanged lets an instance follow another
 * object: when it is subscribed to that object's PropertyChanged, it copies IdVariavel across each
 * time the sender reports that property.
 */
namespace Domain.entity {
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class ParametroDeClassificacaoDeGraos : BasicEntity {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int idVariavel;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal tolerancia;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal desconto;
        public ParametroDeClassificacaoDeGraos() {
        }
        /// <summary>
        /// The database assigns the key on insert, so a new instance holds 0 until it is saved.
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
        /// Row-version column; array equality here is by reference, so any new array counts as a
        /// change.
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
        public int IdVariavel {
            get {
                return this.idVariavel;
            }
            set {
                if ((this.idVariavel != value)) {
                    this.idVariavel = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdVariavel);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Tolerancia {
            get {
                return this.tolerancia;
            }
            set {
                // decimal.Equals ignores scale, so changing 1.0 to 1.00 is not a change and raises
                // nothing.
                if ((decimal.Equals(this.tolerancia, value) == false)) {
                    this.tolerancia = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Tolerancia);
                }
            }
        }
        /// <summary>
        /// Decimal(14,6) allows 14 digits with 6 after the point, so the integer part holds at most
        /// 8 digits, for example 12345678.123456.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Decimal(14,6)")]
        public decimal Desconto {
            get {
                return this.desconto;
            }
            set {
                if ((decimal.Equals(this.desconto, value) == false)) {
                    this.desconto = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Desconto);
                }
            }
        }

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature so it can be attached to another
        /// object's PropertyChanged event.
        /// </summary>
        public void BOChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e) {
            // An exact, case-sensitive name match; any other property change on the sender is
            // ignored.
            if ((e.PropertyName != "IdVariavel")) {
                return;
            }
            try {
                // Reads the sender's property of the same name by reflection and casts it to int;
                // a missing property, a null value or a non-int type throws, and the empty catch
                // leaves IdVariavel unchanged.
                this.IdVariavel = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
            }
            catch {
            }
        }
    }
}

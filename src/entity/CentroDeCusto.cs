/*
 * Holds one CentroDeCusto row for LINQ to SQL plus in-memory data: only members marked with
 * ColumnAttribute are persisted, while names, Safra, IsChecked, PercentagemParaRateio and the
 * UnidadeDeNegocioDTO are held on the object alone. Each setter raises its own change only when
 * the value differs, and also raises the computed labels that read it, such as TextoCapacidade,
 * NomeDaUnidadeECentro, Situacao and Caption. IdUnidade and the cached unit DTO are linked,
 * because changing the id drops the cached DTO. Clona builds a new instance and fills it through
 * Copia, whose assignment order keeps that link intact.
 */
namespace Domain.entity {
    using DataTransfer.DTO;

    /// <summary>
    /// With no Name given, LINQ to SQL maps this class to a table named after the class.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute()]
    public class CentroDeCusto : BasicEntity {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int id;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nome;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool ativo;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tipo;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> idUnidadeDeMedida;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> capacidade;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> idItemDeEstoque;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> quantidadeProduzida;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string periodo;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string origem;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> idOrigem;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> idEmpresa;
        /// <summary>
        /// Backs IdUnidade; whenever it changes through the property, the cached unidade below is
        /// cleared.
        /// </summary>
        private System.Nullable<int> idUnidade;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDaUnidadeDeMedida;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string safra;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDoAnoAgricola;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDoItemDeEstoque;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> idUnidadeDeMedidaDoProduto;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string abreviaturaDaUnidadeDeMedidaDoProduto;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isChecked;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal percentagemParaRateio;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string nomeDaEmpresa;
        /// <summary>
        /// Cached unit for IdUnidade; null means none is set, and the Unidade getter then returns a
        /// new empty DTO rather than null.
        /// </summary>
        private UnidadeDeNegocioDTO unidade;
        public CentroDeCusto() {
        }
        /// <summary>
        /// The database assigns this key on insert; it also feeds CodigoENome, although this setter
        /// raises only Id.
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
        /// Row-version column; Object.Equals on byte arrays compares references, so a new array
        /// with identical bytes still raises a change.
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
        public System.Nullable<int> IdUnidade {
            get {
                return this.idUnidade;
            }
            set {
                // object.Equals on the boxed nullable values treats two nulls as equal and null
                // versus a value as different.
                if ((object.Equals(this.idUnidade, value) == false)) {
                    this.idUnidade = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdUnidade);
                    // The field is cleared after the id changes so Unidade no longer describes the
                    // previous unit; it is written directly, so no Unidade change is raised.
                    this.unidade = null;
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
                    // Caption, NomeDaUnidadeECentro and CodigoENome all read Nome, so they are
                    // raised before Nome itself.
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Caption);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaUnidadeECentro);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.CodigoENome);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Nome);
                }
            }
        }
        /// <summary>
        /// DbType "int" stores this bool in an integer column; Situacao is derived from it, so the
        /// setter raises Situacao as well.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
        public bool Ativo {
            get {
                return this.ativo;
            }
            set {
                if ((this.ativo != value)) {
                    this.ativo = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Situacao);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Ativo);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Tipo {
            get {
                return this.tipo;
            }
            set {
                if ((string.Equals(this.tipo, value, global::System.StringComparison.Ordinal) == false)) {
                    this.tipo = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Tipo);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUnidadeDeMedida {
            get {
                return this.idUnidadeDeMedida;
            }
            set {
                if ((object.Equals(this.idUnidadeDeMedida, value) == false)) {
                    this.idUnidadeDeMedida = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdUnidadeDeMedida);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<decimal> Capacidade {
            get {
                return this.capacidade;
            }
            set {
                if ((object.Equals(this.capacidade, value) == false)) {
                    this.capacidade = value;
                    // TextoCapacidade reads Capacidade, so it is raised too; the same applies to
                    // NomeDaUnidadeDeMedida below.
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.TextoCapacidade);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Capacidade);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdItemDeEstoque {
            get {
                return this.idItemDeEstoque;
            }
            set {
                if ((object.Equals(this.idItemDeEstoque, value) == false)) {
                    this.idItemDeEstoque = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdItemDeEstoque);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<decimal> QuantidadeProduzida {
            get {
                return this.quantidadeProduzida;
            }
            set {
                if ((object.Equals(this.quantidadeProduzida, value) == false)) {
                    this.quantidadeProduzida = value;
                    // TextoQuantidadeProduzida reads this value and
                    // AbreviaturaDaUnidadeDeMedidaDoProduto, so both setters raise it.
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.TextoQuantidadeProduzida);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.QuantidadeProduzida);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Periodo {
            get {
                return this.periodo;
            }
            set {
                if ((string.Equals(this.periodo, value, global::System.StringComparison.Ordinal) == false)) {
                    this.periodo = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Periodo);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Origem {
            get {
                return this.origem;
            }
            set {
                if ((string.Equals(this.origem, value, global::System.StringComparison.Ordinal) == false)) {
                    this.origem = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Origem);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdOrigem {
            get {
                return this.idOrigem;
            }
            set {
                if ((object.Equals(this.idOrigem, value) == false)) {
                    this.idOrigem = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdOrigem);
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdEmpresa {
            get {
                return this.idEmpresa;
            }
            set {
                if ((object.Equals(this.idEmpresa, value) == false)) {
                    this.idEmpresa = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdEmpresa);
                }
            }
        }
        /// <summary>
        /// Caption is Nome itself, which is why the Nome setter raises Caption.
        /// </summary>
        public override string Caption {
            get {
                return this.Nome;
            }
        }
        public UnidadeDeNegocioDTO Unidade {
            get {
                // A new DTO is created on every call while nothing is cached, so values set on
                // that returned object are not kept.
                if ((this.unidade == null)) {
                    return new UnidadeDeNegocioDTO();
                }
                return this.unidade;
            }
            set {
                // Assigning a unit does not change IdUnidade; the two are set independently, as
                // Copia does.
                if ((object.Equals(this.unidade, value) == false)) {
                    this.unidade = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaUnidade);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaUnidadeECentro);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Unidade);
                }
            }
        }
        /// <summary>
        /// Reads through the Unidade getter, so with no cached unit it returns the Nome of a new,
        /// empty DTO.
        /// </summary>
        public string NomeDaUnidade {
            get {
                return this.Unidade.Nome;
            }
        }
        public string NomeDaUnidadeECentro {
            get {
                // Unidade never returns null, so this case is reached when the unit's Nome is
                // null, and the label is then null rather than text.
                if ((this.Unidade?.Nome == null)) {
                    return null;
                }
                // An empty unit name falls back to the centre's name alone: unit "" and Nome "Silo
                // 2" give "Silo 2", and unit "Norte" gives "Norte - Silo 2".
                if ((this.Unidade.Nome.Length == 0)) {
                    return this.Nome;
                }
                return this.Unidade.Nome + " - " + this.Nome;
            }
        }
        /// <summary>
        /// Maps Ativo to one of two fixed texts; it is raised by the Ativo setter.
        /// </summary>
        public string Situacao {
            get {
                if (this.Ativo) {
                    return "ATIVO";
                }
                return "INATIVO";
            }
        }
        /// <summary>
        /// Unidade de medida da capacidade do centro de custo
        /// </summary>
        public string NomeDaUnidadeDeMedida {
            // This member has no ColumnAttribute and is not persisted; TextoCapacidade reads it,
            // so its setter raises that too.
            get {
                return this.nomeDaUnidadeDeMedida;
            }
            set {
                if ((string.Equals(this.nomeDaUnidadeDeMedida, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDaUnidadeDeMedida = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.TextoCapacidade);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaUnidadeDeMedida);
                }
            }
        }
        /// <summary>
        /// Safra and NomeDoAnoAgricola have no ColumnAttribute, so LINQ to SQL neither loads nor
        /// saves them.
        /// </summary>
        public string Safra {
            get {
                return this.safra;
            }
            set {
                if ((string.Equals(this.safra, value, global::System.StringComparison.Ordinal) == false)) {
                    this.safra = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.Safra);
                }
            }
        }
        public string NomeDoAnoAgricola {
            get {
                return this.nomeDoAnoAgricola;
            }
            set {
                if ((string.Equals(this.nomeDoAnoAgricola, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDoAnoAgricola = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDoAnoAgricola);
                }
            }
        }
        public string CodigoENome {
            get {
                // Built from Id, not from a code column: Id 7 and Nome "Silo" give "7 - Silo". The
                // Nome setter raises this label, while the Id setter does not.
                return string.Format("{0} - {1}", this.Id, this.Nome);
            }
        }
        public string NomeDoItemDeEstoque {
            get {
                return this.nomeDoItemDeEstoque;
            }
            set {
                if ((string.Equals(this.nomeDoItemDeEstoque, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDoItemDeEstoque = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDoItemDeEstoque);
                }
            }
        }
        /// <summary>
        /// Unidade de medida da produção do centro de custo
        /// </summary>
        public System.Nullable<int> IdUnidadeDeMedidaDoProduto {
            get {
                return this.idUnidadeDeMedidaDoProduto;
            }
            set {
                if ((object.Equals(this.idUnidadeDeMedidaDoProduto, value) == false)) {
                    this.idUnidadeDeMedidaDoProduto = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IdUnidadeDeMedidaDoProduto);
                }
            }
        }
        /// <summary>
        /// Unidade de medida da produção do centro de custo
        /// </summary>
        public string AbreviaturaDaUnidadeDeMedidaDoProduto {
            get {
                return this.abreviaturaDaUnidadeDeMedidaDoProduto;
            }
            set {
                if ((string.Equals(this.abreviaturaDaUnidadeDeMedidaDoProduto, value, global::System.StringComparison.Ordinal) == false)) {
                    this.abreviaturaDaUnidadeDeMedidaDoProduto = value;
                    // The abbreviation is the unit text in TextoQuantidadeProduzida, so that label
                    // is raised too.
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.TextoQuantidadeProduzida);
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.AbreviaturaDaUnidadeDeMedidaDoProduto);
                }
            }
        }
        /// <summary>
        /// This flag and PercentagemParaRateio are not columns and live only on the object.
        /// </summary>
        public bool IsChecked {
            get {
                return this.isChecked;
            }
            set {
                if ((this.isChecked != value)) {
                    this.isChecked = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.IsChecked);
                }
            }
        }
        public decimal PercentagemParaRateio {
            get {
                return this.percentagemParaRateio;
            }
            set {
                // decimal.Equals compares numeric value, so changing 10.0 to 10.00 raises nothing;
                // no range check is applied to the percentage.
                if ((decimal.Equals(this.percentagemParaRateio, value) == false)) {
                    this.percentagemParaRateio = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.PercentagemParaRateio);
                }
            }
        }
        public string TextoCapacidade {
            get {
                // An absent capacity gives empty text, whatever NomeDaUnidadeDeMedida holds.
                if ((this.Capacidade.HasValue == false)) {
                    return string.Empty;
                }
                // Uses the current culture: Capacidade 1500.5 with unit "kg" gives "1500.5 kg", or
                // "1500,5 kg" under a comma culture; a null unit name leaves a trailing space.
                return string.Format("{0} {1}", this.Capacidade, this.NomeDaUnidadeDeMedida);
            }
        }
        public string TextoQuantidadeProduzida {
            get {
                // Same shape as TextoCapacidade: QuantidadeProduzida 20 with abbreviation "t"
                // gives "20 t", and a null quantity gives empty text.
                if ((this.QuantidadeProduzida.HasValue == false)) {
                    return string.Empty;
                }
                return string.Format("{0} {1}", this.QuantidadeProduzida, this.AbreviaturaDaUnidadeDeMedidaDoProduto);
            }
        }
        public string NomeDaEmpresa {
            get {
                return this.nomeDaEmpresa;
            }
            set {
                if ((string.Equals(this.nomeDaEmpresa, value, global::System.StringComparison.Ordinal) == false)) {
                    this.nomeDaEmpresa = value;
                    this.RaisePropertyChanged(global::Domain.entity.EntityProperty.NomeDaEmpresa);
                }
            }
        }
        /// <summary>
        /// Copying runs through the setters of a fresh instance, so every copied value that differs
        /// from the default raises its change on the clone.
        /// </summary>
        public CentroDeCusto Clona() {
            var retorno = new CentroDeCusto();
            Copia(this, retorno);
            return retorno;
        }
        /// <summary>
        /// Assigns member by member through the setters, so destino raises a notification for each
        /// value that changes. IsChecked, Origem, IdOrigem and IdEmpresa are not assigned here and
        /// keep destino's current values.
        /// </summary>
        public static void Copia(CentroDeCusto origem, CentroDeCusto destino) {
            destino.AbreviaturaDaUnidadeDeMedidaDoProduto = origem.AbreviaturaDaUnidadeDeMedidaDoProduto;
            destino.Ativo = origem.Ativo;
            destino.Capacidade = origem.Capacidade;
            destino.Caption = origem.Caption;
            // The key is copied, so the clone refers to the same database row as the source.
            destino.Id = origem.Id;
            destino.IdItemDeEstoque = origem.IdItemDeEstoque;
            // IdUnidade is set before Unidade because its setter clears the cached DTO when the id
            // changes; with the two assignments reversed, the copied unit would be dropped.
            destino.IdUnidade = origem.idUnidade;
            destino.IdUnidadeDeMedida = origem.IdUnidadeDeMedida;
            destino.IdUnidadeDeMedidaDoProduto = origem.IdUnidadeDeMedidaDoProduto;
            destino.Nome = origem.Nome;
            destino.NomeDaEmpresa = origem.NomeDaEmpresa;
            destino.NomeDaUnidadeDeMedida = origem.NomeDaUnidadeDeMedida;
            destino.NomeDoAnoAgricola = origem.NomeDoAnoAgricola;
            destino.NomeDoItemDeEstoque = origem.NomeDoItemDeEstoque;
            destino.Periodo = origem.Periodo;
            destino.QuantidadeProduzida = origem.QuantidadeProduzida;
            destino.Safra = origem.Safra;
            // The array reference is copied, so source and copy share the same row-version bytes.
            destino.TimeStamp = origem.TimeStamp;
            destino.Tipo = origem.Tipo;
            // The field is read rather than the property, so a missing unit stays null instead of
            // becoming the empty DTO the getter would build; the DTO instance is shared, not
            // duplicated.
            destino.Unidade = origem.unidade;
            destino.PercentagemParaRateio = origem.PercentagemParaRateio;
        }
    }
}

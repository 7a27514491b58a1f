/*
 * Maps a row that carries order and item ids, a user and unit id, a timestamp, an item name,
 * quantity and amounts, a situation string and an operation string, plus two display names that
 * are not mapped. Each setter stores the value and raises PropertyChanged with its cached
 * EventArgsCache arguments only on a real change. ItemChanged has the PropertyChanged handler
 * signature, so it can be attached to another object's event. When that object reports IdOrdem or
 * Id, ItemChanged copies the new value by reflection into IdOrdem or IdItemOrdem, keeping these
 * ids in step without knowing the source's type.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using DataTransfer;

namespace Domain.entity
{
    [Table]
    public class VersaoDeItemDeOrdemDeCompra : BasicEntity
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _id;
        /// <summary>
        /// No Storage is named, so after an insert the generated key is written back through this
        /// setter, which raises PropertyChanged for Id.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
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
                // byte[] is compared by reference here, so a new array holding the same version is
                // stored and announced.
                if (!global::System.Object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    OnPropertyChanged(EventArgsCache.TimeStampPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _idOrdem;
        [Column]
        public int IdOrdem
        {
            get { return _idOrdem; }
            set
            {
                // This is set directly or by ItemChanged when the attached source reports IdOrdem.
                // Because of the equality check, a repeated notification with the same value does
                // nothing.
                if (_idOrdem != value)
                {
                    _idOrdem = value;
                    OnPropertyChanged(EventArgsCache.IdOrdemPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _idItemOrdem;
        [Column]
        public int IdItemOrdem
        {
            get { return _idItemOrdem; }
            set
            {
                // ItemChanged fills this from the source's Id, not from any property named
                // IdItemOrdem.
                if (_idItemOrdem != value)
                {
                    _idItemOrdem = value;
                    OnPropertyChanged(EventArgsCache.IdItemOrdemPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _idUsuario;
        [Column]
        public int IdUsuario
        {
            get { return _idUsuario; }
            set
            {
                if (_idUsuario != value)
                {
                    _idUsuario = value;
                    OnPropertyChanged(EventArgsCache.IdUsuarioPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _idUnidadeDeMedida;
        [Column]
        public int IdUnidadeDeMedida
        {
            get { return _idUnidadeDeMedida; }
            set
            {
                if (_idUnidadeDeMedida != value)
                {
                    _idUnidadeDeMedida = value;
                    OnPropertyChanged(EventArgsCache.IdUnidadeDeMedidaPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        DateTime _dataEHora;
        [Column]
        public DateTime DataEHora
        {
            get { return _dataEHora; }
            set
            {
                // The value is stored exactly as given; unlike DataPagamento, its Kind is not
                // forced to Utc. Equal ticks with a different Kind count as unchanged.
                if (!DateTime.Equals(_dataEHora, value))
                {
                    _dataEHora = value;
                    OnPropertyChanged(EventArgsCache.DataEHoraPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _nomeDoItem;
        [Column]
        public string NomeDoItem
        {
            get { return _nomeDoItem; }
            set
            {
                if (!string.Equals(_nomeDoItem, value, StringComparison.Ordinal))
                {
                    _nomeDoItem = value;
                    OnPropertyChanged(EventArgsCache.NomeDoItemPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _quantidade;
        [Column]
        public decimal Quantidade
        {
            get { return _quantidade; }
            set
            {
                // decimal equality ignores scale, so setting 2.0m over a stored 2m is neither
                // stored nor announced.
                if (!decimal.Equals(_quantidade, value))
                {
                    _quantidade = value;
                    OnPropertyChanged(EventArgsCache.QuantidadePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _precoUnitario;
        [Column]
        public decimal PrecoUnitario
        {
            get { return _precoUnitario; }
            set
            {
                if (!decimal.Equals(_precoUnitario, value))
                {
                    _precoUnitario = value;
                    OnPropertyChanged(EventArgsCache.PrecoUnitarioPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDaCompra;
        [Column]
        public decimal ValorDaCompra
        {
            get { return _valorDaCompra; }
            set
            {
                if (!decimal.Equals(_valorDaCompra, value))
                {
                    // The value is stored as set. This class computes nothing from Quantidade,
                    // PrecoUnitario, Desconto or ValorBruto, so keeping them consistent is up to
                    // the caller.
                    _valorDaCompra = value;
                    OnPropertyChanged(EventArgsCache.ValorDaCompraPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _situacaoDaOrdem;
        /// <summary>
        /// The Column takes the member name as written, including the lower-case first letter, and
        /// the cached argument member uses the same spelling.
        /// </summary>
        [Column]
        public string situacaoDaOrdem
        {
            get { return _situacaoDaOrdem; }
            set
            {
                if (!string.Equals(_situacaoDaOrdem, value, StringComparison.Ordinal))
                {
                    _situacaoDaOrdem = value;
                    OnPropertyChanged(EventArgsCache.situacaoDaOrdemPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _operacao;
        [Column]
        public string Operacao
        {
            get { return _operacao; }
            set
            {
                if (!string.Equals(_operacao, value, StringComparison.Ordinal))
                {
                    _operacao = value;
                    OnPropertyChanged(EventArgsCache.OperacaoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _desconto;
        [Column]
        public decimal Desconto
        {
            get { return _desconto; }
            set
            {
                if (!decimal.Equals(_desconto, value))
                {
                    _desconto = value;
                    OnPropertyChanged(EventArgsCache.DescontoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorBruto;
        [Column]
        public decimal ValorBruto
        {
            get { return _valorBruto; }
            set
            {
                if (!decimal.Equals(_valorBruto, value))
                {
                    _valorBruto = value;
                    OnPropertyChanged(EventArgsCache.ValorBrutoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _nomeDoUsuario;
        /// <summary>
        /// This is not a Column, so it lives only in memory; the mapping never fills or saves it.
        /// </summary>
        public string NomeDoUsuario
        {
            get { return _nomeDoUsuario; }
            set
            {
                if (!string.Equals(_nomeDoUsuario, value, StringComparison.Ordinal))
                {
                    _nomeDoUsuario = value;
                    OnPropertyChanged(EventArgsCache.NomeDoUsuarioPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _nomeDaUnidadeDeMedida;
        /// <summary>
        /// This is unmapped like NomeDoUsuario, so it must be filled by other code.
        /// </summary>
        public string NomeDaUnidadeDeMedida
        {
            get { return _nomeDaUnidadeDeMedida; }
            set
            {
                if (!string.Equals(_nomeDaUnidadeDeMedida, value, StringComparison.Ordinal))
                {
                    _nomeDaUnidadeDeMedida = value;
                    OnPropertyChanged(EventArgsCache.NomeDaUnidadeDeMedidaPropertyChanged);
                }
            }
        }

        /// <summary>
        /// The value is read by reflection from whatever object raised the event, so the sender's
        /// type need not be known. The sender needs a public IdOrdem or Id property that holds an
        /// int.
        /// </summary>
        public void ItemChanged(object sender, PropertyChangedEventArgs e)
        {
            try {
                // Any other property name falls through the switch and changes nothing.
                switch (e.PropertyName)
                {
                    case "IdOrdem":
                        // GetValue returns an object and the cast unboxes it. This works only when
                        // the boxed value is an int; a boxed long, for example, throws.
                        this.IdOrdem = (int)sender.GetType().GetProperty("IdOrdem").GetValue(sender);
                        break;
                    case "Id":
                        // The sender's own Id becomes this row's IdItemOrdem. If the sender raises
                        // Id more than once per change, the later calls find the value equal and
                        // raise nothing.
                        this.IdItemOrdem = (int)sender.GetType().GetProperty("Id").GetValue(sender);
                        break;
                }} catch(Exception) { }
        }
    }
}

/*
 * Holds one payment as a LINQ to SQL row. The class maps to a table named after it, and each
 * property marked Column maps to a column of the same name. Each setter stores the value and
 * raises PropertyChanged with its cached EventArgsCache instance only when the value differs, so
 * bindings see one event per real change. Id is generated by the database, and TimeStamp is the
 * version column used for concurrency checks. The two display strings that lack Column travel with
 * the object, but the mapping never loads or saves them.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;
using DataTransfer;

namespace Domain.entity
{
    [Table]
    public class PagamentoDeTitulo : BasicEntity
    {
        #region EntityizedProperties

        /// <summary>
        /// This is the backing field for DataPagamento; its setter stores each value with Utc kind.
        /// </summary>
        DateTime dataPagamento;

        #endregion

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _id;
        /// <summary>
        /// Because the key is database-generated, it is left out of the insert, and the value the
        /// database assigns is written back here afterwards.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    // The value goes into this class's own field and only the cached event is
                    // raised, whereas the base setter also raises a second named event through
                    // notify.
                    _id = value;
                    OnPropertyChanged(EventArgsCache.IdPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        byte[] _timeStamp;
        /// <summary>
        /// As the version column, it is checked on update and delete and refreshed after each
        /// write. A mismatch with the stored row makes the submit fail with a change conflict.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // byte[] does not override Equals, so this is a reference check: a new array with
                // identical bytes is still stored and announced.
                if (!global::System.Object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    OnPropertyChanged(EventArgsCache.TimeStampPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int _idContaAPagar;
        [Column]
        public int IdContaAPagar
        {
            get { return _idContaAPagar; }
            set
            {
                if (_idContaAPagar != value)
                {
                    // The property is non-nullable, so an unset value reads and saves as 0; unlike
                    // the nullable ids below, it cannot hold NULL.
                    _idContaAPagar = value;
                    OnPropertyChanged(EventArgsCache.IdContaAPagarPropertyChanged);
                }
            }
        }
        [Column]
        public DateTime DataPagamento
        {
            get { return dataPagamento; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind. A value with the same ticks as
                // the stored one but a different Kind is therefore treated as unchanged and is not
                // re-marked.
                if (!System.DateTime.Equals(dataPagamento, value))
                {
                    // SpecifyKind only relabels the value as Utc and does not shift the clock
                    // time. A local time is kept with the same ticks but is read back as if it
                    // were UTC.
                    dataPagamento = DateTime.SpecifyKind(value, DateTimeKind.Utc);
                    OnPropertyChanged(EventArgsCache.DataPagamentoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int? _idContaCorrente;
        [Column]
        public int? IdContaCorrente
        {
            get { return _idContaCorrente; }
            set
            {
                // Object.Equals on nullable values treats two nulls as equal and treats null
                // versus 0 as different, so clearing a set id to null raises the event.
                if (!global::System.Object.Equals(_idContaCorrente, value))
                {
                    _idContaCorrente = value;
                    OnPropertyChanged(EventArgsCache.IdContaCorrentePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _formaPagamento;
        [Column]
        public string FormaPagamento
        {
            get { return _formaPagamento; }
            set
            {
                // Ordinal comparison is case-sensitive and treats null and the empty string as
                // different, so switching between them raises the event; the other string setters
                // here behave the same way.
                if (!string.Equals(_formaPagamento, value, StringComparison.Ordinal))
                {
                    _formaPagamento = value;
                    OnPropertyChanged(EventArgsCache.FormaPagamentoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _numeroCheque;
        [Column]
        public string NumeroCheque
        {
            get { return _numeroCheque; }
            set
            {
                if (!string.Equals(_numeroCheque, value, StringComparison.Ordinal))
                {
                    _numeroCheque = value;
                    OnPropertyChanged(EventArgsCache.NumeroChequePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _numeroComprovante;
        [Column]
        public string NumeroComprovante
        {
            get { return _numeroComprovante; }
            set
            {
                if (!string.Equals(_numeroComprovante, value, StringComparison.Ordinal))
                {
                    _numeroComprovante = value;
                    OnPropertyChanged(EventArgsCache.NumeroComprovantePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int? _idMovimentacaoFinanceira;
        [Column]
        public int? IdMovimentacaoFinanceira
        {
            get { return _idMovimentacaoFinanceira; }
            set
            {
                // A null here is saved as NULL in the column; assigning the same number twice
                // raises the event only the first time.
                if (!global::System.Object.Equals(_idMovimentacaoFinanceira, value))
                {
                    _idMovimentacaoFinanceira = value;
                    OnPropertyChanged(EventArgsCache.IdMovimentacaoFinanceiraPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorPrincipal;
        [Column]
        public decimal ValorPrincipal
        {
            get { return _valorPrincipal; }
            set
            {
                // decimal.Equals compares numeric value, not scale. Setting 10.00m over a stored
                // 10.0m is ignored, so the stored value keeps its one decimal place; the other
                // amount setters behave the same way.
                if (!decimal.Equals(_valorPrincipal, value))
                {
                    _valorPrincipal = value;
                    OnPropertyChanged(EventArgsCache.ValorPrincipalPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDosJuros;
        [Column]
        public decimal ValorDosJuros
        {
            get { return _valorDosJuros; }
            set
            {
                if (!decimal.Equals(_valorDosJuros, value))
                {
                    _valorDosJuros = value;
                    OnPropertyChanged(EventArgsCache.ValorDosJurosPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDaMulta;
        [Column]
        public decimal ValorDaMulta
        {
            get { return _valorDaMulta; }
            set
            {
                if (!decimal.Equals(_valorDaMulta, value))
                {
                    _valorDaMulta = value;
                    OnPropertyChanged(EventArgsCache.ValorDaMultaPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDeOutrosAcrescimos;
        [Column]
        public decimal ValorDeOutrosAcrescimos
        {
            get { return _valorDeOutrosAcrescimos; }
            set
            {
                if (!decimal.Equals(_valorDeOutrosAcrescimos, value))
                {
                    _valorDeOutrosAcrescimos = value;
                    OnPropertyChanged(EventArgsCache.ValorDeOutrosAcrescimosPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDaVariacaoCambial;
        [Column]
        public decimal ValorDaVariacaoCambial
        {
            get { return _valorDaVariacaoCambial; }
            set
            {
                if (!decimal.Equals(_valorDaVariacaoCambial, value))
                {
                    _valorDaVariacaoCambial = value;
                    OnPropertyChanged(EventArgsCache.ValorDaVariacaoCambialPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorDosDescontos;
        [Column]
        public decimal ValorDosDescontos
        {
            get { return _valorDosDescontos; }
            set
            {
                if (!decimal.Equals(_valorDosDescontos, value))
                {
                    _valorDosDescontos = value;
                    OnPropertyChanged(EventArgsCache.ValorDosDescontosPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorPago;
        /// <summary>
        /// ValorPago is stored exactly as set. Nothing in this class derives it from the principal,
        /// interest, fine, additions, exchange variation, discount or provision amounts, so the
        /// caller keeps them consistent.
        /// </summary>
        [Column]
        public decimal ValorPago
        {
            get { return _valorPago; }
            set
            {
                if (!decimal.Equals(_valorPago, value))
                {
                    _valorPago = value;
                    OnPropertyChanged(EventArgsCache.ValorPagoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        decimal _valorBaixaProvisaoJuros;
        [Column]
        public decimal ValorBaixaProvisaoJuros
        {
            get { return _valorBaixaProvisaoJuros; }
            set
            {
                if (!decimal.Equals(_valorBaixaProvisaoJuros, value))
                {
                    _valorBaixaProvisaoJuros = value;
                    OnPropertyChanged(EventArgsCache.ValorBaixaProvisaoJurosPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        int? _idNotificacao;
        [Column]
        public int? IdNotificacao
        {
            get { return _idNotificacao; }
            set
            {
                // This uses the same nullable comparison as IdContaCorrente, so null and 0 are
                // different values here.
                if (!global::System.Object.Equals(_idNotificacao, value))
                {
                    _idNotificacao = value;
                    OnPropertyChanged(EventArgsCache.IdNotificacaoPropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _descricaoDaContaCorrente;
        /// <summary>
        /// This has no Column attribute, so LINQ to SQL neither loads nor saves it. It stays null
        /// until other code assigns it, and changing it does not mark the row for update.
        /// </summary>
        public string DescricaoDaContaCorrente
        {
            get { return _descricaoDaContaCorrente; }
            set
            {
                if (!string.Equals(_descricaoDaContaCorrente, value, StringComparison.Ordinal))
                {
                    _descricaoDaContaCorrente = value;
                    OnPropertyChanged(EventArgsCache.DescricaoDaContaCorrentePropertyChanged);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        string _situacaoDaMovimentacaoFinanceira;
        /// <summary>
        /// This is unmapped like DescricaoDaContaCorrente; setting it raises PropertyChanged but
        /// has no effect on the stored row.
        /// </summary>
        public string SituacaoDaMovimentacaoFinanceira
        {
            get { return _situacaoDaMovimentacaoFinanceira; }
            set
            {
                if (!string.Equals(_situacaoDaMovimentacaoFinanceira, value, StringComparison.Ordinal))
                {
                    _situacaoDaMovimentacaoFinanceira = value;
                    OnPropertyChanged(EventArgsCache.SituacaoDaMovimentacaoFinanceiraPropertyChanged);
                }
            }
        }
    }
}

/*
 * Models a transfer of money between two bank accounts as a pair of financial movements, an
 * outflow from the origin account and an inflow to the destination, each backed by its own
 * accounting entry. Related records (accounts, agricultural year, transit ledger account, loan
 * contract, movements and entries) are read lazily from the shared repository on first access and
 * cached in private fields. Transfere builds new movements and entries, while Atualiza rewrites
 * the stored ones from a DTO. Both adapt the origin side before the destination side, and each
 * movement before its entry, because an entry copies its fields from its movement. The adapt steps
 * also chain change handlers: transfer to movements, and movements to entries.
 */
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;
using System;
using static Constants.VO.OperacaoFinanceiraVO;
using static Constants.VO.TipoDeTransferenciaEntreContasVO;
using TransferenciaEntreContasDTO = DataTransfer.DTO.TransferenciaEntreContasDTO;

namespace Domain.Financeiro
{
    /// <summary>
    /// A business object for one transfer; the repository it inherits through BasicBO is handed on
    /// to every object it loads or creates.
    /// </summary>
    public class TransferenciaEntreContasBO : BasicBO
    {
        /// <summary>
        /// Only id raises a notification. The reference fields below are caches filled by their
        /// getters, and Transfere assigns the four movement and entry caches directly, so their
        /// getters return those objects instead of querying.
        /// </summary>
        private int                               id;
        private Constants.VO.TipoDeTransferenciaEntreContasVO tipoDeTransferencia;
        private ContaCorrenteBO                   contaDeOrigem;
        private ContaCorrenteBO                   contaDeDestino;
        private AnoAgricolaBO                     anoAgricola;
        private ContaContabilBO                   contaTransitoria;
        private ContratoDeMutuoBO                 contratoDeMutuo;
        private MovimentacaoFinanceiraBO          movimentacaoFinanceiraDeOrigem;
        private MovimentacaoFinanceiraBO          movimentacaoFinanceiraDeDestino;
        private LancamentoContabilBO              lancamentoContabilDeOrigem;
        private LancamentoContabilBO              lancamentoContabilDeDestino;

        public override int Id
        {
            get
            {
                return id;
            }
            set
            {
                // Returning early on an equal value means notify runs only on a real change of Id.
                if (id == value)
                    return;
                id = value;
                notify(nameof(Id));
            }
        }

        public override byte[] TimeStamp { get; set; }

        public DateTime Data { get; set; }

        /// <summary>
        /// Left at DateTime.MinValue, the default for an unset DateTime, it is replaced by Data
        /// when the movements are adapted.
        /// </summary>
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// TipoDeTransferencia resolves this id on first read and then keeps the result, so later
        /// changes to the id do not change the cached type.
        /// </summary>
        public int IdTipoDeTransferencia { get; set; }

        /// <summary>
        /// ContaDeOrigem loads the account for this id on first read only; the loaded account stays
        /// cached afterwards.
        /// </summary>
        public int IdContaDeOrigem { get; set; }

        public int IdContaDeDestino { get; set; }

        public string NumeroDoDocumento { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// The same amount goes to both movements and to every debit and credit, so each entry
        /// balances: debit equals credit.
        /// </summary>
        public decimal Valor { get; set; }

        public Constants.VO.TipoDeTransferenciaEntreContasVO TipoDeTransferencia
        {
            get
            {
                // Three steps: the cached value, else the lookup result (stored in the cache),
                // else an exception. A null lookup leaves the cache empty, so the next read looks
                // up again.
                return tipoDeTransferencia ?? (tipoDeTransferencia = Tipo(IdTipoDeTransferencia)) ?? throw new Exception("Tipo de transferência inexistente!");
            }
        }

        public ContaCorrenteBO ContaDeOrigem
        {
            get
            {
                if (contaDeOrigem != null) return contaDeOrigem;
                // A missing or unauthorized account throws. Otherwise the account gets this
                // object's repository so that its own lazy reads go through the same one.
                contaDeOrigem = repositorio.ContasCorrentes.ConsultaConta(IdContaDeOrigem) ?? throw new Exception("Conta de origem não cadastrada ou não autorizada!");
                contaDeOrigem.Repositorio = repositorio;
                // The ledger link is required because the entries post to IdContaContabil.Value of
                // this account.
                if (!contaDeOrigem.IdContaContabil.HasValue) throw new Exception("Conta corrente de origem não vinculada a uma conta contábil!");
                return contaDeOrigem;
            }
        }

        public ContaCorrenteBO ContaDeDestino
        {
            get
            {
                if (contaDeDestino != null) return contaDeDestino;
                // Mirrors the origin account: it throws when the account is missing, shares the
                // repository, and requires a ledger link for the destination entry's debit.
                contaDeDestino = repositorio.ContasCorrentes.ConsultaConta(IdContaDeDestino) ?? throw new Exception("Conta de destino não cadastrada ou não autorizada!");
                contaDeDestino.Repositorio = repositorio;
                if (!contaDeDestino.IdContaContabil.HasValue) throw new Exception("Conta corrente de destino não vinculada a uma conta contábil!");
                return contaDeDestino;
            }
        }

        public AnoAgricolaBO AnoAgricola
        {
            get
            {
                if (anoAgricola != null) return anoAgricola;
                // The year is found or created from the transfer date. When the lookup yields
                // null, the cache stays empty, null is returned, and the next read tries again.
                if ((anoAgricola = repositorio.AnosAgricolas.ConsultaOuCriaAno(Data)) is null) return null;
                // A repository the year already has is kept; only a missing one is filled in.
                anoAgricola.Repositorio = anoAgricola.Repositorio ?? repositorio;
                // A zero Id is treated as a year not yet stored. It is saved and submitted on the
                // spot, inside this getter, and the year cache is cleared; the movements then copy
                // IdAnoAgricola from this object.
                if (anoAgricola.Id == 0)
                {
                    repositorio.AnosAgricolas.SalvaAno(anoAgricola);
                    repositorio.SubmitChanges();
                    repositorio.AnosAgricolas.LimpaCache();
                }
                return anoAgricola;
            }
        }

        public ContaContabilBO ContaTransitoria
        {
            get
            {
                if (contaTransitoria != null) return contaTransitoria;
                // The account is looked up by parameter name. It works as a clearing account for
                // every type except the two loan types: the origin entry debits it and the
                // destination entry credits it. Valor 500 thus gives D transit 500 / C origin 500,
                // then D destination 500 / C transit 500, leaving the transit account at zero.
                contaTransitoria = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_TRANSFERENCIAS") ?? throw new Exception("Conta transitória não parametrizada!");
                return contaTransitoria;
            }
        }

        public ContratoDeMutuoBO ContratoDeMutuo
        {
            get
            {
                if (contratoDeMutuo != null) return contratoDeMutuo;
                // In an Emprestimo the origin company lends and the destination company receives;
                // for any other type the roles swap. A loan from A to B and its return from B to A
                // therefore both resolve to the contract with cedente A and favorecido B.
                var idEmpresaCedente = TipoDeTransferencia == Emprestimo ? ContaDeOrigem.IdEmpresa : ContaDeDestino.IdEmpresa;
                var idEmpresaFavorecida = TipoDeTransferencia == Emprestimo ? ContaDeDestino.IdEmpresa : ContaDeOrigem.IdEmpresa;
                var razaoSocialCedente = TipoDeTransferencia == Emprestimo ? ContaDeOrigem.Empresa.RazaoSocial : ContaDeDestino.Empresa.RazaoSocial;
                var razaoSocialFavorecida = TipoDeTransferencia == Emprestimo ? ContaDeDestino.Empresa.RazaoSocial : ContaDeOrigem.Empresa.RazaoSocial;
                // A missing contract throws, and the message names both companies by legal name in
                // cedente, favorecido order.
                contratoDeMutuo = repositorio.ContratosDeMutuo.ConsultaContrato(idEmpresaCedente, idEmpresaFavorecida)
                               ?? throw new Exception("Para esta operação é necessário um contrato de mútuo entre " + razaoSocialCedente + " e " + razaoSocialFavorecida + "!");
                // A contract that exists but is inactive is rejected as well, so only an active
                // contract can back the loan postings.
                if (!contratoDeMutuo.Ativo) throw new Exception("O contrato de mútuo entre " + razaoSocialCedente + " e " + razaoSocialFavorecida + " está inativo!");
                return contratoDeMutuo;
            }
        }

        public MovimentacaoFinanceiraBO MovimentacaoFinanceiraDeOrigem
        {
            get
            {
                if (movimentacaoFinanceiraDeOrigem != null) return movimentacaoFinanceiraDeOrigem;
                // The lookup is by this transfer's Id, so it only finds a record for a stored
                // transfer. Atualiza and AlteraData reach the movements this way; Transfere fills
                // the field first and never queries.
                movimentacaoFinanceiraDeOrigem = repositorio.MovimentacoesFinanceiras.ConsultaOrigemDeTransferencia(Id) ?? throw new Exception("Movimentação financeira de origem não encontrada!");
                movimentacaoFinanceiraDeOrigem.Repositorio = repositorio;
                return movimentacaoFinanceiraDeOrigem;
            }
        }

        public MovimentacaoFinanceiraBO MovimentacaoFinanceiraDeDestino
        {
            get
            {
                if (movimentacaoFinanceiraDeDestino != null) return movimentacaoFinanceiraDeDestino;
                // The lookup mirrors the origin movement, with the same Id dependence and the same
                // repository hand-off.
                movimentacaoFinanceiraDeDestino = repositorio.MovimentacoesFinanceiras.ConsultaDestinoDeTransferencia(Id) ?? throw new Exception("Movimentação financeira de destino não encontrada!");
                movimentacaoFinanceiraDeDestino.Repositorio = repositorio;
                return movimentacaoFinanceiraDeDestino;
            }
        }

        public LancamentoContabilBO LancamentoContabilDeOrigem
        {
            get
            {
                if (lancamentoContabilDeOrigem != null) return lancamentoContabilDeOrigem;
                // The lookup key is the pair that adaptaLancamentoContabilDeOrigem writes into
                // Origem and IdOrigem: the text "MovimentacaoFinanceira" and the movement's Id.
                // Reading this first resolves the origin movement.
                lancamentoContabilDeOrigem = repositorio.LancamentosContabeis.Consulta("MovimentacaoFinanceira", MovimentacaoFinanceiraDeOrigem.Id) ?? throw new Exception("Lançamento contábil da movimentação financeira de origem não encontrado!");
                lancamentoContabilDeOrigem.Repositorio = repositorio;
                return lancamentoContabilDeOrigem;
            }
        }

        public LancamentoContabilBO LancamentoContabilDeDestino
        {
            get
            {
                if (lancamentoContabilDeDestino != null) return lancamentoContabilDeDestino;
                // This entry is found through the destination movement's Id with the same key
                // pair, so MovimentacaoFinanceiraDeDestino must resolve first.
                lancamentoContabilDeDestino = repositorio.LancamentosContabeis.Consulta("MovimentacaoFinanceira", MovimentacaoFinanceiraDeDestino.Id) ?? throw new Exception("Lançamento contábil da movimentação financeira de destino não encontrado!");
                lancamentoContabilDeDestino.Repositorio = repositorio;
                return lancamentoContabilDeDestino;
            }
        }

        public bool IsPagamentoDeCartao
        {
            get
            {
                return TipoDeTransferencia == PagamentoDeCartao;
            }
        }

        /// <summary>
        /// New movements and entries are placed straight into the caches, so the adapt steps fill
        /// these objects rather than querying the repository. Each movement is adapted before its
        /// entry, because the entry copies from it. Each entry is validated right after it is
        /// filled, and the origin side is completed before any destination object is created.
        /// </summary>
        public void Transfere()
        {
            movimentacaoFinanceiraDeOrigem = new MovimentacaoFinanceiraBO { Repositorio = repositorio };
            lancamentoContabilDeOrigem     = new LancamentoContabilBO { Repositorio = repositorio };
            adaptaMovimentacaoDeOrigem();
            adaptaLancamentoContabilDeOrigem();
            lancamentoContabilDeOrigem.Valida();
            movimentacaoFinanceiraDeDestino = new MovimentacaoFinanceiraBO { Repositorio = repositorio };
            lancamentoContabilDeDestino     = new LancamentoContabilBO { Repositorio = repositorio };
            adaptaMovimentacaoDeDestino();
            adaptaLancamentoContabilDeDestino();
            lancamentoContabilDeDestino.Valida();
        }

        /// <summary>
        /// The scalar fields are copied first because the adapt steps read them. Movements and
        /// entries come through the getters, so on a cold object they are the stored records of
        /// this transfer.
        /// </summary>
        public void Atualiza(TransferenciaEntreContasDTO transferenciaDTO)
        {
            Data                  = transferenciaDTO.Data;
            DataVencimento        = transferenciaDTO.DataVencimento;
            Descricao             = transferenciaDTO.Descricao;
            // The accounts come from the DTO's two movements rather than from top-level fields of
            // the DTO.
            IdContaDeOrigem       = transferenciaDTO.MovimentacaoDeOrigem.IdContaCorrente;
            IdContaDeDestino      = transferenciaDTO.MovimentacaoDeDestino.IdContaCorrente;
            IdTipoDeTransferencia = transferenciaDTO.IdTipoDeTransferencia;
            NumeroDoDocumento     = transferenciaDTO.NumeroDoDocumento;
            TimeStamp             = transferenciaDTO.TimeStamp;
            Valor                 = transferenciaDTO.Valor;
            adaptaMovimentacaoDeOrigem();
            // These two values are set after adaptaMovimentacaoDeOrigem because that step resets
            // Situacao to "N". The entry is adapted afterwards so that it copies the final
            // movement.
            MovimentacaoFinanceiraDeOrigem.Situacao                 = transferenciaDTO.MovimentacaoDeOrigem.Situacao;
            MovimentacaoFinanceiraDeOrigem.NumeroDoDocumentoBancario = transferenciaDTO.MovimentacaoDeOrigem.NumeroDoDocumentoBancario;
            adaptaLancamentoContabilDeOrigem();
            adaptaMovimentacaoDeDestino();
            // The destination side follows the same order as the origin: adapt the movement,
            // restore the DTO's status and bank document number, then adapt the entry.
            MovimentacaoFinanceiraDeDestino.Situacao                  = transferenciaDTO.MovimentacaoDeDestino.Situacao;
            MovimentacaoFinanceiraDeDestino.NumeroDoDocumentoBancario = transferenciaDTO.MovimentacaoDeDestino.NumeroDoDocumentoBancario;
            adaptaLancamentoContabilDeDestino();
        }

        /// <summary>
        /// Data is a plain auto-property that raises no notification, so each movement's date is
        /// set by hand. The transfer and both movements are saved first, and only then are the
        /// reference dates of the movements' own entries changed.
        /// </summary>
        public void AlteraData(DateTime data)
        {
            Data                            = data;
            MovimentacaoFinanceiraDeOrigem.Data  = data;
            MovimentacaoFinanceiraDeDestino.Data = data;
            repositorio.TransferenciasEntreContas.SalvaTransferencia(this);
            // Both movements are saved with the same false argument.
            MovimentacaoFinanceiraDeOrigem.Salva(false);
            MovimentacaoFinanceiraDeDestino.Salva(false);
            // The entry here is reached through the movement's LancamentoContabil, not through
            // this class's cached LancamentoContabilDeOrigem.
            MovimentacaoFinanceiraDeOrigem.LancamentoContabil.DataReferencia = data;
            MovimentacaoFinanceiraDeDestino.LancamentoContabil.DataReferencia = data;
        }

        /// <summary>
        /// Fills the outflow side from the transfer's fields and subscribes the movement's handler
        /// to this transfer's PropertyChanged. The descriptive text depends on the type. A type
        /// that matches no branch leaves the movement's previous Descricao in place before the user
        /// text is added.
        /// </summary>
        private void adaptaMovimentacaoDeOrigem()
        {
            PropertyChanged                                   += MovimentacaoFinanceiraDeOrigem.TransferenciaEntreContasChanged;
            MovimentacaoFinanceiraDeOrigem.Data                = Data;
            // An unset due date falls back to the transfer date, so the due date is never earlier
            // than the default value.
            MovimentacaoFinanceiraDeOrigem.DataVencimento      = DataVencimento > DateTime.MinValue ? DataVencimento : Data;
            MovimentacaoFinanceiraDeOrigem.IdAnoAgricola       = AnoAgricola.Id;
            MovimentacaoFinanceiraDeOrigem.IdContaCorrente     = ContaDeOrigem.Id;
            MovimentacaoFinanceiraDeOrigem.IdEmpresa           = ContaDeOrigem.IdEmpresa;
            MovimentacaoFinanceiraDeOrigem.IdTransferencia     = Id;
            // The origin side is always an outflow tagged with the Pagamento operation.
            MovimentacaoFinanceiraDeOrigem.Natureza            = "SAIDA";
            MovimentacaoFinanceiraDeOrigem.IdOperacao          = Pagamento.Id;
            // The payee on the outflow is the destination account's company, and the destination
            // side names the origin company in the same way.
            MovimentacaoFinanceiraDeOrigem.NomeFavorecido      = ContaDeDestino.Empresa.RazaoSocial;
            MovimentacaoFinanceiraDeOrigem.NumeroDoDocumento   = NumeroDoDocumento;
            // Status is reset to "N" on every adapt; Atualiza restores the DTO's status
            // afterwards.
            MovimentacaoFinanceiraDeOrigem.Situacao            = "N";
            MovimentacaoFinanceiraDeOrigem.Valor               = Valor;
            // Only the destination's names enter the text. For example, TransferenciaEntreEmpresas
            // to company X, account Y, with Descricao "ref", gives "TRANSFERÊNCIA PARA X - Y -
            // ref".
            if (TipoDeTransferencia == TransferenciaMesmaEmpresa)
                MovimentacaoFinanceiraDeOrigem.Descricao = "TRANSFERÊNCIA PARA " + ContaDeDestino.Nome;
            else if (TipoDeTransferencia == TransferenciaEntreEmpresas)
                MovimentacaoFinanceiraDeOrigem.Descricao = "TRANSFERÊNCIA PARA " + ContaDeDestino.Empresa.RazaoSocial + " - " + ContaDeDestino.Nome;
            else if (TipoDeTransferencia == Emprestimo)
                MovimentacaoFinanceiraDeOrigem.Descricao = "EMPRÉSTIMO A " + ContaDeDestino.Empresa.RazaoSocial;
            else if (TipoDeTransferencia == DevolucaoDeEmprestimo)
                MovimentacaoFinanceiraDeOrigem.Descricao = "DEVOLUÇÃO DE EMPRÉSTIMO TOMADO DE " + ContaDeDestino.Empresa.RazaoSocial;
            else if (TipoDeTransferencia == Retirada)
                MovimentacaoFinanceiraDeOrigem.Descricao = "RETIRADA PARA " + ContaDeDestino.Nome;
            else if (TipoDeTransferencia == Deposito)
                MovimentacaoFinanceiraDeOrigem.Descricao = "DEPÓSITO EM " + ContaDeDestino.Nome;
            else if (TipoDeTransferencia == DevolucaoDeCheques)
                MovimentacaoFinanceiraDeOrigem.Descricao = "DEVOLUÇÃO DE CHEQUE(S) DEPOSITADO(S)";
            else if (TipoDeTransferencia == Aplicacao)
                MovimentacaoFinanceiraDeOrigem.Descricao = "APLICAÇÃO FINANCEIRA EM " + ContaDeDestino.Nome;
            else if (TipoDeTransferencia == Resgate)
                MovimentacaoFinanceiraDeOrigem.Descricao = "RESGATE DE APLICAÇÃO FINANCEIRA";
            else if (TipoDeTransferencia == PagamentoDeCartao)
                MovimentacaoFinanceiraDeOrigem.Descricao = "PGTO FATURA " + ContaDeDestino.Nome;
            // The user's description is appended after a " - " separator only when it has text.
            if (!string.IsNullOrEmpty(Descricao))
                MovimentacaoFinanceiraDeOrigem.Descricao = MovimentacaoFinanceiraDeOrigem.Descricao + " - " + Descricao;
            // The combined text is cut to 150 characters, and the entry's Historico copies this
            // cut value.
            MovimentacaoFinanceiraDeOrigem.Descricao = MovimentacaoFinanceiraDeOrigem.Descricao.Truncate(150);
        }

        /// <summary>
        /// This is the inflow mirror of adaptaMovimentacaoDeOrigem. It uses the destination account
        /// and company, the "ENTRADA" nature and the Recebimento operation, and its text names the
        /// origin side.
        /// </summary>
        private void adaptaMovimentacaoDeDestino()
        {
            PropertyChanged                                  += MovimentacaoFinanceiraDeDestino.TransferenciaEntreContasChanged;
            MovimentacaoFinanceiraDeDestino.Data              = Data;
            MovimentacaoFinanceiraDeDestino.DataVencimento    = DataVencimento > DateTime.MinValue ? DataVencimento : Data;
            MovimentacaoFinanceiraDeDestino.IdAnoAgricola     = AnoAgricola.Id;
            MovimentacaoFinanceiraDeDestino.IdContaCorrente   = ContaDeDestino.Id;
            MovimentacaoFinanceiraDeDestino.IdEmpresa         = ContaDeDestino.IdEmpresa;
            MovimentacaoFinanceiraDeDestino.IdTransferencia   = Id;
            MovimentacaoFinanceiraDeDestino.Natureza          = "ENTRADA";
            MovimentacaoFinanceiraDeDestino.IdOperacao        = Recebimento.Id;
            // The origin company is recorded as the counterpart of the inflow.
            MovimentacaoFinanceiraDeDestino.NomeFavorecido    = ContaDeOrigem.Empresa.RazaoSocial;
            MovimentacaoFinanceiraDeDestino.NumeroDoDocumento = NumeroDoDocumento;
            MovimentacaoFinanceiraDeDestino.Situacao          = "N";
            MovimentacaoFinanceiraDeDestino.Valor             = Valor;
            // The texts are built from the origin's account name or company name, according to the
            // type; Aplicacao uses a fixed text.
            if (TipoDeTransferencia == TransferenciaMesmaEmpresa)
                MovimentacaoFinanceiraDeDestino.Descricao = "TRANSFERÊNCIA DE " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == TransferenciaEntreEmpresas)
                MovimentacaoFinanceiraDeDestino.Descricao = "TRANSFERÊNCIA DE " + ContaDeOrigem.Empresa.RazaoSocial + " - " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == Emprestimo)
                MovimentacaoFinanceiraDeDestino.Descricao = "EMPRÉSTIMO DE " + ContaDeOrigem.Empresa.RazaoSocial;
            else if (TipoDeTransferencia == DevolucaoDeEmprestimo)
                MovimentacaoFinanceiraDeDestino.Descricao = "DEVOLUÇÃO DE EMPRÉSTIMO CONCEDIDO A " + ContaDeOrigem.Empresa.RazaoSocial;
            else if (TipoDeTransferencia == Retirada)
                MovimentacaoFinanceiraDeDestino.Descricao = "RETIRADA DE " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == Deposito)
                MovimentacaoFinanceiraDeDestino.Descricao = "DEPÓSITO DE " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == DevolucaoDeCheques)
                MovimentacaoFinanceiraDeDestino.Descricao = "DEVOLUÇÃO DE CHEQUE(S) DEPOSITADO(S) NA CONTA " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == Aplicacao)
                MovimentacaoFinanceiraDeDestino.Descricao = "APLICAÇÃO FINANCEIRA";
            else if (TipoDeTransferencia == Resgate)
                MovimentacaoFinanceiraDeDestino.Descricao = "RESGATE DE APLICAÇÃO FINANCEIRA " + ContaDeOrigem.Nome;
            else if (TipoDeTransferencia == PagamentoDeCartao)
                MovimentacaoFinanceiraDeDestino.Descricao = "RECEBIDO DE " + ContaDeOrigem.Nome;
            // The user text, the separator and the 150-character cut follow the same rule as on
            // the origin side.
            if (!string.IsNullOrEmpty(Descricao))
                MovimentacaoFinanceiraDeDestino.Descricao = MovimentacaoFinanceiraDeDestino.Descricao + " - " + Descricao;
            MovimentacaoFinanceiraDeDestino.Descricao = MovimentacaoFinanceiraDeDestino.Descricao.Truncate(150);
        }

        /// <summary>
        /// Copies the entry header from the origin movement, so the movement must be adapted first.
        /// The entry's handler is also subscribed to the movement's PropertyChanged. Every branch
        /// credits the origin account's ledger account for the full Valor.
        /// </summary>
        private void adaptaLancamentoContabilDeOrigem()
        {
            MovimentacaoFinanceiraDeOrigem.PropertyChanged  += LancamentoContabilDeOrigem.OrigemChanged;
            LancamentoContabilDeOrigem.DataReferencia        = MovimentacaoFinanceiraDeOrigem.Data;
            LancamentoContabilDeOrigem.Historico             = MovimentacaoFinanceiraDeOrigem.Descricao;
            LancamentoContabilDeOrigem.IdAnoAgricola         = MovimentacaoFinanceiraDeOrigem.IdAnoAgricola;
            LancamentoContabilDeOrigem.IdEmpresa             = MovimentacaoFinanceiraDeOrigem.IdEmpresa;
            // IdOrigem takes the movement's current Id; together with Origem it is the key that
            // the LancamentoContabilDeOrigem getter queries.
            LancamentoContabilDeOrigem.IdOrigem              = MovimentacaoFinanceiraDeOrigem.Id;
            LancamentoContabilDeOrigem.NumeroDocumento       = MovimentacaoFinanceiraDeOrigem.NumeroDoDocumento;
            LancamentoContabilDeOrigem.Origem                = "MovimentacaoFinanceira";
            // The header value comes from the movement, and the movement's value came from Valor,
            // so header and lines carry the same amount.
            LancamentoContabilDeOrigem.Valor                 = MovimentacaoFinanceiraDeOrigem.Valor;
            // Old lines are cleared so that re-adapting in Atualiza replaces the postings instead
            // of adding to them. A type that matches no branch leaves the entry with no lines.
            LancamentoContabilDeOrigem.Partidas.Clear();
            if (TipoDeTransferencia == TransferenciaMesmaEmpresa)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == TransferenciaEntreEmpresas)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == Emprestimo)
            {
                // For a loan the debit goes to the contract's cedente account instead of the
                // transit account. With Valor 1000 the result is D cedente 1000 / C origin bank
                // ledger 1000.
                LancamentoContabilDeOrigem.Debite(ContratoDeMutuo.IdContaContabilCedente, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == DevolucaoDeEmprestimo)
            {
                // Repaying a loan debits the contract's favorecido account. The contract is the
                // same one as for the loan, because ContratoDeMutuo swaps the companies for this
                // type.
                LancamentoContabilDeOrigem.Debite(ContratoDeMutuo.IdContaContabilFavorecido, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == Retirada)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == Deposito)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == Aplicacao)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == Resgate)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == PagamentoDeCartao)
            {
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
            else if (TipoDeTransferencia == DevolucaoDeCheques)
            {
                // Returned cheques use the same transit-account pair as an ordinary transfer.
                LancamentoContabilDeOrigem.Debite(ContaTransitoria.Id, Valor);
                LancamentoContabilDeOrigem.Credite(ContaDeOrigem.IdContaContabil.Value, Valor);
            }
        }

        /// <summary>
        /// The destination entry mirrors the origin entry. Every branch debits the destination
        /// account's ledger account, and the credit goes to the transit account or, for the two
        /// loan types, to a contract account. IdEmpresa comes from the destination movement, so on
        /// a transfer between companies the two entries belong to different companies.
        /// </summary>
        private void adaptaLancamentoContabilDeDestino()
        {
            MovimentacaoFinanceiraDeDestino.PropertyChanged += LancamentoContabilDeDestino.OrigemChanged;
            LancamentoContabilDeDestino.DataReferencia       = MovimentacaoFinanceiraDeDestino.Data;
            LancamentoContabilDeDestino.Historico            = MovimentacaoFinanceiraDeDestino.Descricao;
            LancamentoContabilDeDestino.IdAnoAgricola        = MovimentacaoFinanceiraDeDestino.IdAnoAgricola;
            LancamentoContabilDeDestino.IdEmpresa            = MovimentacaoFinanceiraDeDestino.IdEmpresa;
            LancamentoContabilDeDestino.IdOrigem             = MovimentacaoFinanceiraDeDestino.Id;
            LancamentoContabilDeDestino.NumeroDocumento      = MovimentacaoFinanceiraDeDestino.NumeroDoDocumento;
            LancamentoContabilDeDestino.Origem               = "MovimentacaoFinanceira";
            LancamentoContabilDeDestino.Valor                = MovimentacaoFinanceiraDeDestino.Valor;
            // The same reset as on the origin side: re-adapting replaces the lines, and an
            // unmatched type leaves the entry with none.
            LancamentoContabilDeDestino.Partidas.Clear();
            if (TipoDeTransferencia == TransferenciaMesmaEmpresa)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == TransferenciaEntreEmpresas)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == Emprestimo)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                // A loan credits the contract's favorecido account. With Valor 1000 the result is
                // D destination bank ledger 1000 / C favorecido 1000, matching the origin's D
                // cedente 1000.
                LancamentoContabilDeDestino.Credite(ContratoDeMutuo.IdContaContabilFavorecido, Valor);
            }
            else if (TipoDeTransferencia == DevolucaoDeEmprestimo)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                // Repayment credits the cedente account, which reverses the sides posted for the
                // loan.
                LancamentoContabilDeDestino.Credite(ContratoDeMutuo.IdContaContabilCedente, Valor);
            }
            else if (TipoDeTransferencia == Retirada)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == Deposito)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == Aplicacao)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == Resgate)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == PagamentoDeCartao)
            {
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
            else if (TipoDeTransferencia == DevolucaoDeCheques)
            {
                // Returned cheques use the same transit-account pair, so the transit account nets
                // to zero across the two entries.
                LancamentoContabilDeDestino.Debite(ContaDeDestino.IdContaContabil.Value, Valor);
                LancamentoContabilDeDestino.Credite(ContaTransitoria.Id, Valor);
            }
        }
    }
}

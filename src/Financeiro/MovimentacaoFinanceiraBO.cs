/*
 * Models one bank-account movement and keeps its links to accounting and income-tax (IRPF) records
 * in step. Property setters raise change notifications, including for flags derived from the
 * changed value. Changing a foreign key drops the cached object, so the lazy getters load the
 * related account, transfer or client/supplier again through the shared `repositorio` field. That
 * field must be set before any getter or operation that queries. The public operations copy a DTO,
 * move the movement to another account, link a party or a reconciliation, and build entries. Some
 * build the ledger entry; ContabilizaIRPF derives an IRPF entry from a ledger entry, choosing a
 * builder by transfer type and Origem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Constants.VO;
using Infra.TypeExtension;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Domain.IRPF;
using Domain.Vendas;
using DataTransfer.DTO;
using DataTransfer.DTO.LancamentoContabilDTO;

namespace Domain.Financeiro
{
    public class MovimentacaoFinanceiraBO : BasicBO
    {
        /// <summary>
        /// Cache for the ContaCorrente getter. It is cleared whenever IdContaCorrente changes, so
        /// it always belongs to the current account id.
        /// </summary>
        private ContaCorrenteBO contaCorrente;
        private int id;
        private int? idTransferencia;
        private int idClienteFornecedor;
        /// <summary>
        /// Cache for the Transferencia getter. It is cleared when IdTransferencia changes.
        /// </summary>
        private TransferenciaEntreContasBO transferencia;
        /// <summary>
        /// Cache for the ClienteFornecedor getter. It is cleared when IdClienteFornecedor changes.
        /// </summary>
        private ClienteFornecedorBO clienteFornecedor;
        /// <summary>
        /// Cache for the AdiantamentoAFornecedor getter. When the lookup finds no advance it stays
        /// null, so every later read queries the repository again.
        /// </summary>
        private AdiantamentoAFornecedorBO adiantamentoAFornecedor;
        private int idContaCorrente;
        private int idEmpresa;
        private DateTime data;
        private DateTime dataVencimento;
        private decimal valor;
        private string descricao;
        /// <summary>
        /// The code treats "R" as the value tied to a balance reconciliation. AlteraSituacao drops
        /// the reconciliation link for any other value, and VinculaConciliacao sets "R".
        /// </summary>
        private string situacao;
        private int? idConciliacaoDeSaldo;
        /// <summary>
        /// The code compares this against "Adiantamento", "Contas a pagar" and "Contas a receber".
        /// Null or empty marks a standalone movement in ContabilizaIRPF.
        /// </summary>
        private string origem;
        /// <summary>
        /// Compared against "ENTRADA" and "SAIDA" to tell money in from money out.
        /// </summary>
        private string natureza;
        private int idOperacao;
        private int idAnoAgricola;
        private string nomeFavorecido;
        private string numeroDoDocumento;
        private string numeroDoDocumentoBancario;
        private int? idContratoDeFinanciamento;
        private int? codigoDoTipoDeDocumento;
        private int? idContratoDeVendaDeGraos;
        private List<PagamentoDeTituloBO> pagamentosDeTitulos;
        private LancamentoContabilBO lancamentoContabil;

        /// <summary>
        /// The key of the movement, and the key that child records point back to.
        /// </summary>
        public override int Id
        {
            get => id;
            // Changing the key is pushed down to the attached ledger entry and title payments. A
            // key assigned after those children were built, for example on insert, then reaches
            // them before they are saved.
            set
            {
                if (id == value) return;
                id = value;
                KeyPropertyChanged(PropertyChangedArgs.Id);
                // The ledger entry records this movement as its origin through IdOrigem.
                if (LancamentoContabil != null) LancamentoContabil.IdOrigem = id;
                // With no payment list attached there is nothing more to update.
                if (PagamentosDeTitulos == null) return;
                foreach (var pagamento in PagamentosDeTitulos)
                {
                    pagamento.IdMovimentacaoFinanceira = id;
                }
            }
        }

        public int IdContaCorrente
        {
            get => idContaCorrente;
            set
            {
                if (idContaCorrente == value) return;
                idContaCorrente = value;
                // The cached account belongs to the old Id, so it is cleared and loaded again on
                // the next read.
                contaCorrente = null;
                // ContaCorrente is derived from the id, so listeners are told it changed too.
                KeyPropertyChanged(PropertyChangedArgs.ContaCorrente);
                KeyPropertyChanged(PropertyChangedArgs.IdContaCorrente);
            }
        }

        public int IdEmpresa
        {
            get => idEmpresa;
            set
            {
                if (idEmpresa == value) return;
                idEmpresa = value;
                KeyPropertyChanged(PropertyChangedArgs.IdEmpresa);
            }
        }

        public DateTime Data
        {
            get => data;
            set
            {
                if (data == value) return;
                data = value;
                KeyPropertyChanged(PropertyChangedArgs.Data);
            }

        }

        public DateTime DataVencimento
        {
            get => dataVencimento;
            set
            {
                if (dataVencimento == value) return;
                dataVencimento = value;
                KeyPropertyChanged(PropertyChangedArgs.DataVencimento);
            }
        }

        public decimal Valor
        {
            get => valor;
            set
            {
                if (valor == value) return;
                valor = value;
                KeyPropertyChanged(PropertyChangedArgs.Valor);
            }
        }

        public string Descricao
        {
            get => descricao;
            set
            {
                if (descricao == value) return;
                descricao = value;
                KeyPropertyChanged(PropertyChangedArgs.Descricao);
            }
        }

        public string Situacao
        {
            get => situacao;
            set
            {
                if (situacao == value) return;
                situacao = value;
                KeyPropertyChanged(PropertyChangedArgs.Situacao);
            }
        }
        
        public int? IdConciliacaoDeSaldo
        {
            get => idConciliacaoDeSaldo;
            set
            {
                if (idConciliacaoDeSaldo == value) return;
                idConciliacaoDeSaldo = value;
                KeyPropertyChanged(PropertyChangedArgs.IdConciliacaoDeSaldo);
            }
        }
        
        public string Origem
        {
            get => origem;
            set
            {
                if (origem == value) return;
                origem = value;
                // IsAdiantamentoAFornecedor is computed from Origem, so its notification is raised
                // together with Origem's.
                KeyPropertyChanged(PropertyChangedArgs.IsAdiantamentoAFornecedor);
                KeyPropertyChanged(PropertyChangedArgs.Origem);
            }
        }

        public string Natureza
        {
            get => natureza;
            set
            {
                if (natureza == value) return;
                natureza = value;
                // IsEntrada and IsSaida are both computed from Natureza, so both are notified on
                // every change.
                KeyPropertyChanged(PropertyChangedArgs.IsEntrada);
                KeyPropertyChanged(PropertyChangedArgs.IsSaida);
                KeyPropertyChanged(PropertyChangedArgs.Natureza);
            }
        }
        
        public int IdOperacao
        {
            get => idOperacao;
            set
            {
                if (idOperacao == value) return;
                idOperacao = value;
                // Both operation flags compare IdOperacao with fixed operation ids, so they may
                // flip whenever it changes.
                KeyPropertyChanged(PropertyChangedArgs.IsAdiantamentoDeCliente);
                KeyPropertyChanged(PropertyChangedArgs.IsLiberacaoDeFinanciamento);
                KeyPropertyChanged(PropertyChangedArgs.IdOperacao);
            }
        }
        
        public int IdAnoAgricola
        {
            get => idAnoAgricola;
            set
            {
                if (idAnoAgricola == value) return;
                idAnoAgricola = value;
                KeyPropertyChanged(PropertyChangedArgs.IdAnoAgricola);
            }
        }
        
        public string NomeFavorecido
        {
            get => nomeFavorecido;
            set
            {
                if (nomeFavorecido == value) return;
                nomeFavorecido = value;
                KeyPropertyChanged(PropertyChangedArgs.NomeFavorecido);
            }
        }
        
        public string NumeroDoDocumento
        {
            get => numeroDoDocumento;
            set
            {
                if (numeroDoDocumento == value) return;
                numeroDoDocumento = value;
                KeyPropertyChanged(PropertyChangedArgs.NumeroDoDocumento);
            }
        }
        
        public int IdClienteFornecedor
        {
            get => idClienteFornecedor;
            set
            {
                if (idClienteFornecedor == value) return;
                idClienteFornecedor = value;
                KeyPropertyChanged(PropertyChangedArgs.ClienteFornecedor);
                KeyPropertyChanged(PropertyChangedArgs.IdClienteFornecedor);
                // Drops the cached party so the next ClienteFornecedor read loads the one for the
                // new id.
                clienteFornecedor = null;
            }
        }

        public string NumeroDoDocumentoBancario
        {
            get => numeroDoDocumentoBancario;
            set
            {
                if (numeroDoDocumentoBancario == value) return;
                numeroDoDocumentoBancario = value;
                KeyPropertyChanged(PropertyChangedArgs.NumeroDoDocumentoBancario);
            }
        }
        
        public int? IdTransferencia
        {
            get => idTransferencia;
            set
            {
                if (idTransferencia == value) return;
                idTransferencia = value;
                // IsTransferencia depends only on whether this id has a value.
                KeyPropertyChanged(PropertyChangedArgs.IsTransferencia);
                KeyPropertyChanged(PropertyChangedArgs.IdTransferencia);
                // Drops the cached transfer so the Transferencia getter reloads it for the new id.
                transferencia = null;
            }
        }

        public int? IdContratoDeFinanciamento
        {
            get => idContratoDeFinanciamento;
            set
            {
                if (idContratoDeFinanciamento == value) return;
                idContratoDeFinanciamento = value;
                KeyPropertyChanged(PropertyChangedArgs.IdContratoDeFinanciamento);
            }
        }

        public int? CodigoDoTipoDeDocumento
        {
            get => codigoDoTipoDeDocumento;
            set
            {
                if (codigoDoTipoDeDocumento == value) return;
                codigoDoTipoDeDocumento = value;
                KeyPropertyChanged(PropertyChangedArgs.CodigoDoTipoDeDocumento);
            }
        }
		
		public int? IdContratoDeVendaDeGraos
        {
            get => idContratoDeVendaDeGraos;
            set
            {
                if (idContratoDeVendaDeGraos == value) return;
				idContratoDeVendaDeGraos = value;
                KeyPropertyChanged(PropertyChangedArgs.IdContratoDeVendaDeGraos);
            }
        }

        /// <summary>
        /// Lazily loads the bank account for IdContaCorrente and caches it. It throws when the
        /// repository has no such account, including when the id is still 0.
        /// </summary>
        public ContaCorrenteBO ContaCorrente
        {
            get
            {
                if (contaCorrente != null) return contaCorrente;
                contaCorrente = repositorio.ContasCorrentes.ConsultaConta(IdContaCorrente);
                if (contaCorrente == null) throw new Exception("Conta corrente não encontrada!");
                // The loaded account gets the same repository so its own lookups work.
                contaCorrente.Repositorio = repositorio;
                return contaCorrente;
            }
        }

        public TransferenciaEntreContasBO Transferencia
        {
            // Returns null when no transfer id is set. It throws only when an id is set but no
            // transfer matches it.
            get
            {
                if (transferencia != null) return transferencia;
                if (!idTransferencia.HasValue) return null;
                transferencia = repositorio.TransferenciasEntreContas.Consulta(idTransferencia.Value);
                if (transferencia == null) throw new Exception("Transferência não encontrada!");
                transferencia.Repositorio = repositorio;
                return transferencia;
            }
        }
        
        public List<PagamentoDeTituloBO> PagamentosDeTitulos
        {
            // Set by callers. Only the Id setter reaches into these items, by writing
            // IdMovimentacaoFinanceira.
            get => pagamentosDeTitulos;
            set
            {
                // Equals on two lists compares references, so assigning a different list with the
                // same items still raises the notification.
                if (Equals(pagamentosDeTitulos, value)) return;
                pagamentosDeTitulos = value;
                KeyPropertyChanged(PropertyChangedArgs.PagamentosDeTitulos);
            }
        }
        
        public LancamentoContabilBO LancamentoContabil
        {
            // Set by callers. The Id setter keeps its IdOrigem equal to this movement's key.
            get => lancamentoContabil;
            set
            {
                if (Equals(lancamentoContabil, value)) return;
                lancamentoContabil = value;
                KeyPropertyChanged(PropertyChangedArgs.LancamentoContabil);
            }
        }

        public ClienteFornecedorBO ClienteFornecedor
        {
            // Lazily loads the client/supplier. An id of 0 means no party and returns null without
            // querying.
            get
            {
                if (clienteFornecedor != null) return clienteFornecedor;
                if (idClienteFornecedor == 0) return null;
                clienteFornecedor = repositorio.ClientesFornecedores.Consulta(idClienteFornecedor);
                if (clienteFornecedor == null) throw new Exception($@"Cliente/fornecedor {idClienteFornecedor} não encontrado!");
                // A repository the loaded party already carries is kept; this movement's
                // repository is used only when it has none.
                clienteFornecedor.Repositorio = clienteFornecedor.Repositorio ?? repositorio;
                return clienteFornecedor;
            }
        }

        public AdiantamentoAFornecedorBO AdiantamentoAFornecedor
        {
            // Looks up the supplier advance linked to this movement's Id. Unlike the other lazy
            // getters, it checks that the repository is present first.
            get
            {
                if (adiantamentoAFornecedor != null) return adiantamentoAFornecedor;
                if (repositorio == null) throw new Exception("Falha ao acessar repositório de adiantamentos a fornecedores!");
                adiantamentoAFornecedor = repositorio.AdiantamentosAFornecedores.ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(Id);
                // Only a found advance is cached, so a movement with no advance queries again on
                // each read.
                if (adiantamentoAFornecedor != null) adiantamentoAFornecedor.Repositorio = repositorio;
                return adiantamentoAFornecedor;
            }
        }

        public bool IsEntrada => Natureza == "ENTRADA";

        public bool IsSaida => Natureza == "SAIDA";
        
        public bool IsTransferencia => IdTransferencia.HasValue;
        
        public bool IsAdiantamentoAFornecedor => Origem == "Adiantamento";
        
        /// <summary>
        /// Compared with the advance-from-client operation id. Contabiliza uses this flag to decide
        /// which entry builder runs.
        /// </summary>
        public bool IsAdiantamentoDeCliente => IdOperacao == OperacaoFinanceiraVO.AdiantamentoDeCliente.Id;
        
        public bool IsLiberacaoDeFinanciamento => IdOperacao == OperacaoFinanceiraVO.LiberacaoDeFinanciamento.Id;
        
        /// <summary>
        /// Leaves repositorio unset. Anything that queries, including the lazy getters, needs it
        /// assigned before use.
        /// </summary>
        public MovimentacaoFinanceiraBO()
        {            
        }

        public MovimentacaoFinanceiraBO(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }
        
        /// <summary>
        /// Copies each DTO field through its property setter. Only values that differ raise
        /// notifications, and changed keys clear their cached objects. Id, PagamentosDeTitulos and
        /// LancamentoContabil are not touched.
        /// </summary>
        public void Atualiza(MovimentacaoFinanceiraDTO movimentacaoDTO)
        {
            CodigoDoTipoDeDocumento = movimentacaoDTO.CodigoDoTipoDeDocumento;
            Data = movimentacaoDTO.Data;
            DataVencimento = movimentacaoDTO.DataVencimento;
            Descricao = movimentacaoDTO.Descricao;
            IdAnoAgricola = movimentacaoDTO.IdAnoAgricola;
            IdClienteFornecedor = movimentacaoDTO.IdClienteFornecedor;
            IdConciliacaoDeSaldo = movimentacaoDTO.IdConciliacaoDeSaldo;
            IdContaCorrente = movimentacaoDTO.IdContaCorrente;
            IdContratoDeFinanciamento = movimentacaoDTO.IdContratoDeFinanciamento;
            IdContratoDeVendaDeGraos = movimentacaoDTO.IdContratoDeVendaDeGraos;
            IdEmpresa = movimentacaoDTO.IdEmpresa;
            IdOperacao = movimentacaoDTO.IdOperacao;
            IdTransferencia = movimentacaoDTO.IdTransferencia;
            Natureza = movimentacaoDTO.Natureza;
            NomeFavorecido = movimentacaoDTO.NomeFavorecido;
            NumeroDoDocumento = movimentacaoDTO.NumeroDoDocumento;
            NumeroDoDocumentoBancario = movimentacaoDTO.NumeroDoDocumentoBancario;
            Origem = movimentacaoDTO.Origem;
            Situacao = movimentacaoDTO.Situacao;
            TimeStamp = movimentacaoDTO.TimeStamp;
            Valor = movimentacaoDTO.Valor;
        }

        /// <summary>
        /// Hands the movement to the repository for saving. Passing false leaves the commit to the
        /// caller, so several saves can be committed together with one SubmitChanges.
        /// </summary>
        public void Salva(bool submitChanges)
        {
            repositorio.MovimentacoesFinanceiras.SalvaMovimentacao(this);
            if(submitChanges) repositorio.SubmitChanges();
        }

        /// <summary>
        /// Rewrites an opening-balance movement and its ledger entry from the DTO. Both dates take
        /// the same value. The entry is looked up by the fixed origin text and this Id, and the
        /// missing case throws. The updated entry is returned unsaved.
        /// </summary>
        public LancamentoContabilBO AtualizaImplantacaoDeSaldo(ImplantacaoDeSaldoEmContaCorrenteDTO implantacaoDeSaldo)
        {
            Data = implantacaoDeSaldo.Data;
            DataVencimento = implantacaoDeSaldo.Data;
            Natureza = implantacaoDeSaldo.Natureza;
            Valor = implantacaoDeSaldo.Valor;

            var lancamento = repositorio.LancamentosContabeis.Consulta("Implantação de saldo em c/c", Id);

            if (lancamento == null) throw new Exception("O lançamento contábil correspondente não foi encontrado!");

            lancamento.Repositorio = repositorio;
            lancamento.DataReferencia = implantacaoDeSaldo.Data;
            lancamento.Valor = implantacaoDeSaldo.Valor;
            
            // Only the first split is rewritten. Its ledger account is set to the bank account's
            // below, so it is treated as the bank side. First throws if the entry has no splits.
            var partida = lancamento.Partidas.First();

            // The nature decides the side. With "ENTRADA" and value 500, the credit is null and
            // the debit is 500. With "SAIDA" and value 500, the debit is null and the credit is
            // 500.
            partida.ValorCredito = implantacaoDeSaldo.Natureza == "ENTRADA" ? (decimal?)null : implantacaoDeSaldo.Valor;
            partida.ValorDebito = implantacaoDeSaldo.Natureza == "SAIDA" ? (decimal?)null : implantacaoDeSaldo.Valor;
            // Value on the nullable id throws when the bank account has no ledger account.
            partida.IdContaContabil = ContaCorrente.IdContaContabil.Value;
            
            return lancamento;
        }
        
        /// <summary>
        /// Moves the movement to another bank account and repoints the bank side of its ledger
        /// entry. For payable or receivable origins it also repoints the linked payments or
        /// receipts. Nothing is saved here; the result carries every changed object for the caller
        /// to persist.
        /// </summary>
        public ResultadoDeMovimentacaoParaOutraContaCorrente MoveParaOutraContaCorrente(int idContaDestino)
        {
            var resultado = new ResultadoDeMovimentacaoParaOutraContaCorrente();
            
            // Moving to the current account and moving a transfer are both refused before anything
            // changes.
            if (IdContaCorrente == idContaDestino) throw new Exception("A movimentação já pertence à conta informada!");
            if (IsTransferencia) throw new Exception("Operação não permitida para transferências!");
            
            // This must run before the ContaCorrente reads below. The setter clears the cached
            // account, so those reads load the destination account and its ledger account.
            IdContaCorrente = idContaDestino;
            // The entry is found by the fixed origin "MovimentacaoFinanceira" and this movement's
            // Id.
            resultado.Lancamento = repositorio.LancamentosContabeis.Consulta("MovimentacaoFinanceira", Id);

            if (resultado.Lancamento == null) throw new Exception("Lançamento contábil não encontrado!");

            resultado.Lancamento.Repositorio = repositorio;

            // On money in, the bank account is the debit side; every other nature takes the credit
            // branch. Only the first split on that side is repointed.
            if (Natureza == "ENTRADA")
            {
                var debito = resultado.Lancamento.Debitos.FirstOrDefault();
                if (debito == null) throw new Exception("Débito contábil não encontrado!");
                debito.IdContaContabil = ContaCorrente.IdContaContabil.Value;
            }
            else
            {
                var credito = resultado.Lancamento.Creditos.FirstOrDefault();
                if (credito == null) throw new Exception("Débito contábil não encontrado!");
                credito.IdContaContabil = ContaCorrente.IdContaContabil.Value;
            }

            // Payment records of a payable carry their own account id, so each one is moved to the
            // destination as well.
            if (Origem == "Contas a pagar")
            {
                resultado.Pagamentos = repositorio.PagamentosDeTitulos.ListaPagamentosDaMovimentacao(Id);
                foreach (var pagamento in resultado.Pagamentos)
                {
                    pagamento.Repositorio = repositorio;
                    pagamento.IdContaCorrente = idContaDestino;
                }
            }
            
            // Receipt records of a receivable are moved in the same way. For other origins both
            // lists stay null in the result.
            if (Origem == "Contas a receber")
            {
                resultado.Recebimentos = repositorio.RecebimentosDeTitulos.ListaRecebimentosDaMovimentacao(Id);
                foreach (var recebimento in resultado.Recebimentos)
                {
                    recebimento.Repositorio = repositorio;
                    recebimento.IdContaCorrente = idContaDestino;
                }
            }

            return resultado;
        }

        /// <summary>
        /// Links a different client/supplier to the movement. Origins that get their party from
        /// advances or titles are refused. Linking the party already linked does nothing.
        /// </summary>
        public void VinculaClienteFornecedor(ClienteFornecedorBO clifor)
        {
            if (Origem == "Adiantamento") throw new Exception("Operação não permitida para adiantamentos!");
            if (Origem == "Contas a pagar") throw new Exception("Operação não permitida para pagamentos de títulos!");
            if (Origem == "Contas a receber") throw new Exception("Operação não permitida para recebimentos de títulos!");
            if (IdClienteFornecedor == clifor.Id) return;
            // ClienteFornecedor is read here, before the id changes, so it still returns the old
            // party. Every occurrence of the old name in the description becomes the new one; for
            // example, "Frete X" becomes "Frete Y" when X is replaced by Y.
            if(IdClienteFornecedor > 0) Descricao = Descricao.Replace(ClienteFornecedor.Nome, clifor.Nome);
            IdClienteFornecedor = clifor.Id;
            NomeFavorecido = clifor.Nome;
        }

        /// <summary>
        /// Sets the situation and bank document number together.
        /// </summary>
        public void AlteraSituacao(string situacao, string numeroDoDocumentoBancario)
        {
            Situacao = situacao;
            NumeroDoDocumentoBancario = numeroDoDocumentoBancario;
            // Leaving "R" breaks the reconciliation link, so a movement that is no longer
            // reconciled keeps no reconciliation id. Staying at "R" keeps it.
            if (Situacao != "R" && IdConciliacaoDeSaldo.HasValue) IdConciliacaoDeSaldo = null;
        }

        /// <summary>
        /// Loads the reconciliation and refuses one from another bank account. Only then does it
        /// store the link and mark the movement "R", so a failed check leaves both unchanged.
        /// </summary>
        public void VinculaConciliacao(int idConciliacao)
        {
            var conciliacao = repositorio.ConciliacoesDeSaldos.ConsultaConciliacao(idConciliacao);
            
            if (conciliacao == null) throw new Exception("Conciliação não encontrada!");

            conciliacao.Repositorio = repositorio;
            
            if (IdContaCorrente != conciliacao.IdContaCorrente) throw new Exception("A conciliação informada pertence a outra conta corrente!");
            
            IdConciliacaoDeSaldo = idConciliacao;
            Situacao = "R";
        }

        /// <summary>
        /// Builds the ledger entry when the movement is not a client advance. A DTO id of 0 creates
        /// a new entry; any other id loads it and throws if it is missing. DTO values are applied
        /// first, then the value is forced to the movement's and both sides are recalculated before
        /// validation.
        /// </summary>
        private LancamentoContabilBO ContabilizaRecebimentoDeClientes(ref LancamentoContabilDTO lancamentoContabilDTO)
        {
            LancamentoContabilBO lancamento;
            
            if (lancamentoContabilDTO.Id == 0)
            {
                lancamento = new LancamentoContabilBO();
            }
            else
            {
                lancamento = repositorio.LancamentosContabeis.Consulta(lancamentoContabilDTO.Id);
            }
            
            if (lancamento == null) throw new Exception("Lançamento contábil não encontrado!");

            lancamento.Repositorio = repositorio;
            lancamento.Atualiza(lancamentoContabilDTO);
            lancamento.Valor = Valor;
            lancamento.RecalculaDebitos();
            lancamento.RecalculaCreditos();
            // Binds the entry to this movement. The Id setter keeps it bound if the key changes
            // later.
            lancamento.IdOrigem = Id;
            lancamento.Valida();

            return lancamento;
        }

        /// <summary>
        /// Builds the ledger entry for an advance from a client and ignores the DTO contents.
        /// Entries already stored for this movement are deleted first, so reaccounting replaces
        /// rather than adds. For value 1000 it debits the bank's ledger account 1000 and credits
        /// the parametrized client-advance account 1000.
        /// </summary>
        private LancamentoContabilBO ContabilizaAdiantamentoDeClientes(ref LancamentoContabilDTO lancamentoContabilDTO)
        {
            repositorio.LancamentosContabeis.Exclui("MovimentacaoFinanceira", Id);

            var novoLancamento = new LancamentoContabilBO
            {
                DataReferencia = Data,
                Historico = Descricao,
                IdAnoAgricola = IdAnoAgricola,
                IdEmpresa = IdEmpresa,
                IdOrigem = Id,
                NumeroDocumento = NumeroDoDocumento,
                Origem = "MovimentacaoFinanceira",
                Repositorio = repositorio,
                Valor = Valor
            };

            novoLancamento.AdicionaPartida(new LancamentoContabilBO.Partida
            {
                IdContaContabil = ContaCorrente.IdContaContabil.Value,
                ValorDebito = Valor
            });

            // The credit side is tagged with the client, so an advance with no client is refused.
            if (IdClienteFornecedor == 0) throw new Exception("Cliente não informado!");

            var contaContabil = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES");

            if (contaContabil == null) throw new Exception("Conta contábil de adiantamentos de clientes não encontrada!");

            novoLancamento.AdicionaPartida(new LancamentoContabilBO.Partida
            {
                IdClienteFornecedor = IdClienteFornecedor,
                IdContaContabil = contaContabil.Id,
                IdVinculo = IdContratoDeVendaDeGraos,
                TipoDeVinculo = IdContratoDeVendaDeGraos == null ? null : "Contrato de venda de grãos",
                ValorCredito = Valor
            });

            return novoLancamento;
        }
        
        /// <summary>
        /// The only public entry builder; IdOperacao picks which private builder runs. The ref
        /// passing does not replace the caller's DTO, because neither builder reassigns it.
        /// </summary>
        public LancamentoContabilBO Contabiliza(LancamentoContabilDTO lancamentoContabilDTO)
        {
            return IsAdiantamentoDeCliente ? ContabilizaAdiantamentoDeClientes(ref lancamentoContabilDTO) : ContabilizaRecebimentoDeClientes(ref lancamentoContabilDTO);
        }

        /// <summary>
        /// Derives the IRPF entry from a ledger entry. Any exception inside, including a missing
        /// IRPF account on a ledger account, is caught, printed to debug output and turned into
        /// null. An origin outside the listed cases also yields null, so callers must treat null as
        /// no IRPF entry.
        /// </summary>
        public LancamentoIRPFBO ContabilizaIRPF(LancamentoContabilBO lancamentoContabil)
        {
            try
            {
                // The id is checked before Transferencia is read, because that getter returns null
                // when there is no id. A card bill payment is handled ahead of any origin.
                if (IdTransferencia.HasValue && Transferencia.IsPagamentoDeCartao) return ContabilizaIRPFDePagamentoDeFatura(lancamentoContabil);

                if (String.IsNullOrEmpty(Origem)) return ContabilizaIRPFDeMovimentacoesAvulsas(lancamentoContabil);

                switch (Origem)
                {
                    case "Adiantamento":
                        return ContabilizaIRPFDeMovimentacoesAvulsas(lancamentoContabil);
                    case "Contas a pagar":
                        return ContabilizaIRPFDePagamentoDeTitulos(lancamentoContabil);
                    case "Contas a receber":
                        return ContabilizaIRPFDeRecebimentoDeTitulos(lancamentoContabil);
                    default:
                        return null;
                }
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Copies the ledger entry into an IRPF entry split by split. Each ledger account is mapped
        /// to its IRPF account, and a ledger account with none throws. The header takes date,
        /// history, company, document and value from the ledger entry.
        /// </summary>
        private LancamentoIRPFBO ContabilizaIRPFDeMovimentacoesAvulsas(LancamentoContabilBO lancamentoContabil)
        {
            var lancamento = new LancamentoIRPFBO(repositorio)
            {
                DataReferencia = lancamentoContabil.DataReferencia.Value,
                Historico = lancamentoContabil.Historico,
                IdEmpresa = lancamentoContabil.IdEmpresa,
                IdOrigem = lancamentoContabil.Id,
                NumeroDocumento = lancamentoContabil.NumeroDocumento,
                Valor = lancamentoContabil.Valor.Value
            };

            foreach (var partida in lancamentoContabil.Partidas)
            {
                var contaContabil = repositorio.ContasContabeis.ConsultaConta(partida.IdContaContabil);

                var partidaIRPF = new LancamentoIRPFBO.Partida
                {
                    Historico = partida.Historico,
                    IdClienteFornecedor = (IsEntrada && partida.IsCredito) || (IsSaida && partida.IsDebito) ? IdClienteFornecedor : (int?)null,
                    IdContaIRPF = contaContabil.IdContaIRPF.Value,
                    IdImovelRural = partida.IdImovelRural,
                    IdLancamentoProvisao = lancamentoContabil.Id,
                    IdPartidaProvisao = partida.Id,
                    ValorDebito = partida.ValorDebito,
                    ValorCredito = partida.ValorCredito
                };
                
                lancamento.AdicionaPartida(partidaIRPF);
            }
            
            // Each IRPF builder here closes with this same sequence. Both sides are adjusted to
            // the header value, zero splits are removed and the remaining splits are consolidated.
            lancamento.AjustaCreditos(lancamento.Valor);
            lancamento.AjustaDebitos(lancamento.Valor);
            lancamento.RemovePartidasZeradas();
            lancamento.ConsolidaPartidas();

            return lancamento;
        }

        /// <summary>
        /// Builds the IRPF entry for a payment of payable titles. Expense debits come from each
        /// title, spread by the amount paid. Other non-bank splits of the ledger entry follow, then
        /// the bank credit closes the entry.
        /// </summary>
        private LancamentoIRPFBO ContabilizaIRPFDePagamentoDeTitulos(LancamentoContabilBO lancamentoContabil)
        {
            var pagamentos = repositorio.PagamentosDeTitulos.ListaPagamentosDaMovimentacao(Id);
            // Distinct ids avoid loading the same payable's debits twice when several payments
            // settle one title.
            var idsDeContaAPagar = pagamentos.Select(p => p.IdContaAPagar).Distinct().ToList();
            var debitos = repositorio.DebitosDeContasAPagar.ListaDebitosDeContasAPagar(idsDeContaAPagar);
            var debitosPorContaAPagar = debitos.ToLookup(p => p.IdContaAPagar);
            
            // The default rural property comes from the largest-valued debit that has a property.
            // It fills splits that lack their own.
            var imovelPadrao = debitos.OrderByDescending(d => d.Valor).FirstOrDefault(d => d.IdImovelRural.HasValue)?.IdImovelRural;
            
            var lancamento = new LancamentoIRPFBO(repositorio)
            {
                DataReferencia = lancamentoContabil.DataReferencia.Value,
                Historico = lancamentoContabil.Historico,
                IdEmpresa = lancamentoContabil.IdEmpresa,
                IdOrigem = lancamentoContabil.Id,
                NumeroDocumento = debitos.Any() ? debitos.Select(d => d.NumeroDocumento).Distinct().ToSeparatedString().Truncate(50) : null,
                Valor = lancamentoContabil.Valor.Value
            };

            // If at least one payment has no financing contract, every payment is spread over its
            // title's debits by weight. For debits of 600 and 400 (total 1000) and a principal of
            // 500, the splits are 300 and 200, each rounded to 2 decimals.
            if (pagamentos.Any(p => !p.IdContratoDeFinanciamento.HasValue))
            {
                foreach (var pagamento in pagamentos)
                {
                    var debitosDoAPagar = debitosPorContaAPagar[pagamento.IdContaAPagar].ToList();
                    var valorTotalDoAPagar = debitosDoAPagar.Sum(p => p.Valor);

                    foreach (var debito in debitosDoAPagar)
                    {
                        var partidaIRPF = new LancamentoIRPFBO.Partida
                        {
                            Historico = debito.Historico,
                            IdClienteFornecedor = pagamento.IdFornecedor,
                            IdContaIRPF = repositorio.ContasContabeis.ConsultaConta(debito.IdContaContabil).IdContaIRPF.Value,
                            IdImovelRural = debito.IdImovelRural,
                            IdLancamentoProvisao = debito.IdLancamento,
                            IdPartidaProvisao = debito.IdPartida,
                            ValorDebito = decimal.Round(debito.Valor / valorTotalDoAPagar * pagamento.ValorPrincipal, 2) 
                        };

                        lancamento.AdicionaPartida(partidaIRPF);
                    }
                }
            }
            else if (lancamentoContabil.Debitos.Any(d => d.IdClienteFornecedor != null && d.IdClienteFornecedor > 0))
            {
                var debitosDeFornecedores = lancamentoContabil.Debitos.Where(d => d.IdClienteFornecedor != null && d.IdClienteFornecedor > 0).ToList();
                
                foreach (var debitoDoFornecedor in debitosDeFornecedores)
                {
                    var partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = debitoDoFornecedor.Historico,
                        IdClienteFornecedor = debitoDoFornecedor.IdClienteFornecedor,
                        IdContaIRPF = debitoDoFornecedor.ContaContabil.IdContaIRPF ?? 0,
                        IdImovelRural = debitoDoFornecedor.IdImovelRural,
                        IdLancamentoProvisao = debitoDoFornecedor.IdLancamento,
                        IdPartidaProvisao = debitoDoFornecedor.Id,
                        ValorDebito = debitoDoFornecedor.ValorDebito
                    };

                    lancamento.AdicionaPartida(partidaIRPF);
                }
            }
            
            // Splits that are neither on the bank's ledger account nor tagged with a party, such
            // as interest or fees, are copied over. They carry this movement's party and the
            // default property when they have none.
            var partidasForaDaContaCorrente = lancamentoContabil.Partidas.Where(p => p.IdContaContabil != ContaCorrente.IdContaContabil && p.IdClienteFornecedor.GetValueOrDefault() == 0).ToList();
                
            if (partidasForaDaContaCorrente.Any())
            {
                foreach (var partida in partidasForaDaContaCorrente)
                {
                    var partidaRetencaoIRPF = new LancamentoIRPFBO.Partida
                    {
                        IdClienteFornecedor = IdClienteFornecedor,
                        IdContaIRPF = partida.ContaContabil.IdContaIRPF.Value,
                        IdImovelRural = partida.IdImovelRural ?? imovelPadrao,
                        IdLancamentoProvisao = lancamentoContabil.Id,
                        IdPartidaProvisao = partida.Id,
                        ValorCredito = partida.ValorCredito,
                        ValorDebito = partida.ValorDebito
                    };
                    
                    lancamento.AdicionaPartida(partidaRetencaoIRPF);    
                }
            }
            
            // The bank credit is the credit equal to the movement value. When none matches, the
            // dereference below throws, and ContabilizaIRPF returns null.
            var credito = lancamentoContabil.Creditos.FirstOrDefault(c => c.ValorCredito.HasValue && c.ValorCredito.Value == Valor);
            
            var creditoIRPF = new LancamentoIRPFBO.Partida
            {
                IdContaIRPF = credito.ContaContabil.IdContaIRPF.Value,
                IdImovelRural = credito.IdImovelRural ?? imovelPadrao,
                IdLancamentoProvisao = lancamentoContabil.Id,
                IdPartidaProvisao = credito.Id,
                ValorCredito = credito.ValorCredito
            };
            
            lancamento.AdicionaPartida(creditoIRPF);
            lancamento.AjustaCreditos(lancamento.Valor);
            lancamento.AjustaDebitos(lancamento.Valor);
            lancamento.RemovePartidasZeradas();
            lancamento.ConsolidaPartidas();

            return lancamento;
        }

        /// <summary>
        /// Builds the IRPF entry for a receipt of receivable titles. Revenue credits are spread per
        /// receipt, with commercial discounts added back. Other splits, the bank debit, discount
        /// debits and invoice retentions follow, and the header value grows by each discount and
        /// retention.
        /// </summary>
        private LancamentoIRPFBO ContabilizaIRPFDeRecebimentoDeTitulos(LancamentoContabilBO lancamentoContabil)
        {
            var recebimentos = repositorio.RecebimentosDeTitulos.ListaRecebimentosDaMovimentacao(Id);
            var idsDeContaAReceber = recebimentos.Select(p => p.IdContaAReceber).Distinct().ToList();
            var creditos = repositorio.CreditosDeContasAReceber.ListaCreditosDeContasAReceber(idsDeContaAReceber);
            var creditosPorContaAReceber = creditos.ToLookup(p => p.IdContaAReceber);
            var imovelPadrao = creditos.OrderByDescending(c => c.Valor).FirstOrDefault(c => c.IdImovelRural.HasValue)?.IdImovelRural;
            
            // Receipts are attached and receivables for the same ids are loaded before the loop
            // reads ContaAReceber on each receipt.
            repositorio.Associa(recebimentos);
            repositorio.ContasAReceber.CarregaPool(idsDeContaAReceber);

            var lancamento = new LancamentoIRPFBO(repositorio)
            {
                DataReferencia = lancamentoContabil.DataReferencia.Value,
                Historico = lancamentoContabil.Historico,
                IdEmpresa = lancamentoContabil.IdEmpresa,
                IdOrigem = lancamentoContabil.Id,
                NumeroDocumento = creditos.Any() ? creditos.Select(c => c.NumeroDocumento).Distinct().ToSeparatedString().Truncate(50) : null,
                Valor = lancamentoContabil.Valor.Value
            };
            
            ContaContabilBO contaContabil;
            LancamentoIRPFBO.Partida partidaIRPF;
                
            // Keyed by invoice id: the discount accumulated over this movement's receipts, and the
            // invoice itself. Both are used to post discount debits after the loop.
            var descontos = new Dictionary<int, decimal>();
            var faturas = new Dictionary<int, FaturaBO>();

            foreach (var recebimento in recebimentos)
            {
                var idFatura = recebimento.ContaAReceber.IdFatura;
                var fatura = !idFatura.HasValue ? null : recebimento.ContaAReceber.Fatura;
                
                if (fatura != null && !faturas.ContainsKey(fatura.Id)) faturas.Add(fatura.Id, fatura);
                
                var descontoTotal = fatura == null ? 0 : fatura.ValorDescontoComercial;
                // A receipt gets the invoice discount in proportion to its share of the invoice
                // net total. A discount of 100, a net total of 2000 and a principal of 500 give
                // 0.25, so the discount is 25. A zero net total gives proportion 0, which avoids
                // dividing by zero.
                var proporcao = fatura == null || fatura.ValorTotalLiquido == decimal.Zero ? decimal.Zero : recebimento.ValorPrincipal / fatura.ValorTotalLiquido;
                var descontoDoRecebimento = decimal.Round(descontoTotal * proporcao, 2);
                
                if (descontoDoRecebimento > 0)
                {
                    lancamento.Valor += descontoDoRecebimento;
                    
                    // An invoice is always present here, because a positive discount needs a
                    // non-null invoice.
                    if (descontos.ContainsKey(fatura.Id))
                    {
                        descontos[fatura.Id] += descontoDoRecebimento;
                    }
                    else
                    {
                        descontos.Add(fatura.Id, descontoDoRecebimento);
                    }
                }
                
                var creditosDoAReceber = creditosPorContaAReceber[recebimento.IdContaAReceber].ToList();
                var valorTotalDoPrincipal = creditosDoAReceber.Sum(p => p.Valor);

                foreach (var credito in creditosDoAReceber)
                {
                    contaContabil = repositorio.ContasContabeis.ConsultaConta(credito.IdContaContabil);
                    
                    partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = credito.Historico,
                        IdClienteFornecedor = recebimento.ContaAReceber.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = credito.IdImovelRural,
                        IdLancamentoProvisao = credito.IdLancamento,
                        IdPartidaProvisao = credito.IdPartida,
                        ValorCredito = decimal.Round(credito.Valor / valorTotalDoPrincipal * (recebimento.ValorPrincipal * recebimento.CoeficienteDeRetencao + descontoDoRecebimento), 2)
                    };
                        
                    lancamento.AdicionaPartida(partidaIRPF);    
                }
            }
            
            // The remaining ledger splits are copied, skipping party-tagged splits and the bank
            // debit equal to the movement value. They take the first receipt's client and the
            // property of the first loaded credit.
            foreach (var partida in lancamentoContabil.Partidas)
            {
                if (partida.IdClienteFornecedor != null && partida.IdClienteFornecedor != 0)
                {
                    continue;
                }
                
                if (partida.ValorDebito.HasValue && partida.ValorDebito.Value == Valor)
                {
                    continue;
                }

                contaContabil = repositorio.ContasContabeis.ConsultaConta(partida.IdContaContabil);
                
                partidaIRPF = new LancamentoIRPFBO.Partida
                {
                    IdClienteFornecedor = recebimentos.First().ContaAReceber.IdCliente,
                    IdContaIRPF = contaContabil.IdContaIRPF.Value,
                    IdImovelRural = creditos.FirstOrDefault()?.IdImovelRural,
                    IdLancamentoProvisao = lancamentoContabil.Id,
                    IdPartidaProvisao = partida.Id,
                    ValorDebito = partida.ValorDebito,
                    ValorCredito = partida.ValorCredito
                };
                    
                lancamento.AdicionaPartida(partidaIRPF);    
            }
            
            // The bank debit is the debit equal to the movement value. If none matches, the next
            // line throws and the whole IRPF result becomes null.
            var debitoDaContaCorrente = lancamentoContabil.Debitos.FirstOrDefault(c => c.ValorDebito.HasValue && c.ValorDebito.Value == Valor);
            
            contaContabil = repositorio.ContasContabeis.ConsultaConta(debitoDaContaCorrente.IdContaContabil);
                
            var debitoIRPF = new LancamentoIRPFBO.Partida
            {
                IdContaIRPF = contaContabil.IdContaIRPF.Value,
                IdImovelRural = debitoDaContaCorrente.IdImovelRural,
                IdLancamentoProvisao = lancamentoContabil.Id,
                IdPartidaProvisao = debitoDaContaCorrente.Id,
                ValorDebito = debitoDaContaCorrente.ValorDebito
            };
                    
            lancamento.AdicionaPartida(debitoIRPF); 
            
            // The discount debit is found in the invoice's own ledger entry, by matching the
            // invoice's full commercial discount. It is posted with only this movement's
            // accumulated share. Invoices without an entry, without such a debit or without an
            // IRPF account are skipped.
            foreach (var desconto in descontos)
            {
                if (!faturas.ContainsKey(desconto.Key))
                {
                    continue;
                }

                var fatura = faturas[desconto.Key];
                
                if (fatura.LancamentoContabil == null)
                {
                    continue;
                }

                var debitoDoDesconto = fatura.LancamentoContabil.Debitos.FirstOrDefault(d => d.ValorDebito == fatura.ValorDescontoComercial);

                if (debitoDoDesconto == null || !debitoDoDesconto.ContaContabil.IdContaIRPF.HasValue)
                {
                    continue;
                }
                
                var descontoIRPF = new LancamentoIRPFBO.Partida
                {
                    IdContaIRPF = debitoDoDesconto.ContaContabil.IdContaIRPF.Value,
                    IdImovelRural = debitoDoDesconto.IdImovelRural ?? imovelPadrao,
                    IdLancamentoProvisao = lancamentoContabil.Id,
                    IdPartidaProvisao = debitoDoDesconto.Id,
                    ValorDebito = desconto.Value
                };
            
                lancamento.AdicionaPartida(descontoIRPF);
            }
           
            // Retentions are grouped per invoice so each receipt on an invoice picks up that
            // invoice's retentions.
            var retencoesDasFaturas = repositorio.Faturas.ListaRetencoesDeMovimentacaoFinanceira(Id).ToLookup(r => r.IdFatura);

            foreach (var recebimento in recebimentos)
            {
                if (!recebimento.ContaAReceber.IdFatura.HasValue)
                {
                    continue;
                }
                
                var retencoes = retencoesDasFaturas[recebimento.ContaAReceber.IdFatura.Value].ToList();

                foreach (var retencao in retencoes)
                {
                    contaContabil = repositorio.ContasContabeis.ConsultaConta(retencao.IdContaContabil);
                
                    partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = retencao.NomeDoDesconto,
                        IdClienteFornecedor = recebimento.ContaAReceber.IdCliente,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = lancamento.Creditos.First().IdImovelRural,
                        IdLancamentoProvisao = 0,
                        IdPartidaProvisao = 0,
                        ValorDebito = decimal.Round(recebimento.ValorPrincipal / recebimento.ContaAReceber.ValorPrincipal * (recebimento.ContaAReceber.ValorPrincipal / recebimento.ContaAReceber.Fatura.ValorTotalLiquido) * retencao.ValorDaRetencao, 2)
                    };
                        
                    lancamento.AdicionaPartida(partidaIRPF);    
                    // The retention debit has no matching credit in the ledger entry, so the
                    // header value grows by it before the sides are adjusted.
                    lancamento.Valor += partidaIRPF.ValorDebito.Value;
                }

            }

            lancamento.AjustaCreditos(lancamento.Valor);
            lancamento.AjustaDebitos(lancamento.Valor);
            lancamento.RemovePartidasZeradas();
            lancamento.ConsolidaPartidas();

            return lancamento;
        }

        /// <summary>
        /// Builds the IRPF entry for paying a card bill by transfer. The card's expenses due in the
        /// bill's month are spread in proportion to the amount paid. Money in returns null.
        /// </summary>
        private LancamentoIRPFBO ContabilizaIRPFDePagamentoDeFatura(LancamentoContabilBO lancamentoContabil)
        {
            if (IsEntrada) return null;

            var idContaDeDestino = Transferencia.IdContaDeDestino;

            // The due date takes year and month from DataVencimento and the day from the card
            // account. A day the month lacks makes DateTime throw, and ContabilizaIRPF returns
            // null.
            var dataDeVencimento = new DateTime(DataVencimento.Year, DataVencimento.Month, Transferencia.ContaDeDestino.DiaDeVencimento.Value);
            
            var pagamentos = repositorio.MovimentacoesFinanceiras.ListaPagamentosDaContaEVencimento(idContaDeDestino, dataDeVencimento).ToList();
            
            repositorio.Associa(pagamentos);
            
            // The card's payments are split by origin. Any other origin is left out of the spread
            // and of the divisor below.
            var avulsos = pagamentos.Where(p => String.IsNullOrEmpty(p.Origem)).ToList();
            var adiantamentos = pagamentos.Where(p => p.Origem == "Adiantamento").ToList();
            var aPagar = pagamentos.Where(p => p.Origem == "Contas a pagar").ToList();
            
            var idsDaOrigemAvulso = avulsos.Select(p => p.Id).ToList();
            
            var lancamentosDeAvulsos = repositorio.LancamentosContabeis.Lista("MovimentacaoFinanceira", idsDaOrigemAvulso)
                .ToDictionary(l => l.IdOrigem);
            
            repositorio.Associa(lancamentosDeAvulsos.Values);
            
            var idsDaOrigemAdiantamento = adiantamentos.Select(p => p.Id).ToList();
            
            var adiantamentosComMovimentacao = idsDaOrigemAdiantamento.Any()
                ? repositorio.AdiantamentosAFornecedores.ListaAdiantamentosVinculadosAMovimentacoesFinanceiras(idsDaOrigemAdiantamento) 
                : new List<AdiantamentoAFornecedorBO>();
            
            repositorio.Associa(adiantamentosComMovimentacao);
            
            var idsDeMovimentacaoComAdiantamento = adiantamentosComMovimentacao.Select(a => a.Id).ToList();
            
            // Advance entries are keyed by the advance Id, under origin "Adiantamento".
            var lancamentosDeAdiantamentos = repositorio.LancamentosContabeis.Lista("Adiantamento", idsDeMovimentacaoComAdiantamento).ToDictionary(l => l.IdOrigem);

            repositorio.Associa(lancamentosDeAdiantamentos.Values);
            
            var idsDaMovimentacaoDaOrigemAPagar = aPagar.Select(p => p.Id).ToList();
            
            var pagamentosDeTitulos = repositorio.PagamentosDeTitulos.ListaPagamentosDasMovimentacoes(idsDaMovimentacaoDaOrigemAPagar).ToList();
            
            repositorio.Associa(pagamentosDeTitulos);
            
            var idsDosTitulos = pagamentosDeTitulos.Select(p => p.IdContaAPagar).Distinct().ToList();
            
            var debitosDosTitulos = repositorio.DebitosDeContasAPagar.ListaDebitosDeContasAPagar(idsDosTitulos);
            
            var debitosPorContaAPagar = debitosDosTitulos.ToLookup(p => p.IdContaAPagar);

            var imovelPadrao = debitosDosTitulos.OrderByDescending(d => d.Valor).FirstOrDefault(d => d.IdImovelRural.HasValue)?.IdImovelRural;

            var documentosAvulsos = avulsos.Select(p => p.NumeroDoDocumento).ToList();
            var documentosDosTitulos = debitosDosTitulos.Select(d => d.NumeroDocumento);
            // Union removes duplicate document numbers before they are joined and truncated to 50
            // characters.
            var numerosDeDocumentos = documentosAvulsos.Union(documentosDosTitulos);
            
            var lancamento = new LancamentoIRPFBO(repositorio)
            {
                DataReferencia = lancamentoContabil.DataReferencia.Value,
                Historico = lancamentoContabil.Historico,
                IdEmpresa = lancamentoContabil.IdEmpresa,
                IdOrigem = lancamentoContabil.Id,
                NumeroDocumento = numerosDeDocumentos.ToSeparatedString().Truncate(50),
                Valor = lancamentoContabil.Valor.Value,
                Repositorio = repositorio
            };

            // The share of the bill that this payment covers. Paying 600 against charges totaling
            // 1200 gives 0.5, so each expense debit is halved. Charges totaling zero make the
            // division throw, and ContabilizaIRPF returns null.
            var fator = Valor / (avulsos.Sum(p => p.Valor) + adiantamentosComMovimentacao.Sum(a => a.Valor) + aPagar.Sum(p => p.Valor));

            foreach (var movimentacao in avulsos)
            {
                // A standalone charge without its ledger entry makes the whole result null, not a
                // partial entry.
                if (!lancamentosDeAvulsos.ContainsKey(movimentacao.Id)) return null;
                
                var lancamentoDaMovimentacao = lancamentosDeAvulsos[movimentacao.Id];

                foreach (var debito in lancamentoDaMovimentacao.Debitos)
                {
                    var partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = lancamentoDaMovimentacao.Historico,
                        IdClienteFornecedor = movimentacao.idClienteFornecedor,
                        IdContaIRPF = debito.ContaContabil.IdContaIRPF.Value,
                        IdImovelRural = debito.IdImovelRural,
                        IdLancamentoProvisao = lancamentoContabil.Id,
                        IdPartidaProvisao = debito.Id,
                        ValorDebito = decimal.Round(debito.ValorDebito.GetValueOrDefault() * fator, 2) 
                    };

                    lancamento.AdicionaPartida(partidaIRPF);
                }
            }

            foreach (var adiantamento in adiantamentosComMovimentacao)
            {
                // The same rule applies to advances: a missing entry returns null.
                if (!lancamentosDeAdiantamentos.ContainsKey(adiantamento.Id)) return null;
                
                var lancamentoDoAdiantamento = lancamentosDeAdiantamentos[adiantamento.Id];

                foreach (var debito in lancamentoDoAdiantamento.Debitos)
                {
                    var partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = lancamentoDoAdiantamento.Historico,
                        IdClienteFornecedor = adiantamento.ContaDeAdiantamento.IdTitular,
                        IdContaIRPF = debito.ContaContabil.IdContaIRPF.Value,
                        IdImovelRural = debito.IdImovelRural,
                        IdLancamentoProvisao = lancamentoContabil.Id,
                        IdPartidaProvisao = debito.Id,
                        ValorDebito = decimal.Round(debito.ValorDebito.GetValueOrDefault() * fator, 2) 
                    };

                    lancamento.AdicionaPartida(partidaIRPF);
                }
            }

            foreach (var pagamento in pagamentosDeTitulos)
            {
                var debitosDoAPagar = debitosPorContaAPagar[pagamento.IdContaAPagar].ToList();
                var valorTotalDoAPagar = debitosDoAPagar.Sum(p => p.Valor);

                foreach (var debito in debitosDoAPagar)
                {
                    var contaContabil = repositorio.ContasContabeis.ConsultaConta(debito.IdContaContabil);
                    
                    var partidaIRPF = new LancamentoIRPFBO.Partida
                    {
                        Historico = debito.HistoricoDoLancamento,
                        IdClienteFornecedor = pagamento.IdFornecedor,
                        IdContaIRPF = contaContabil.IdContaIRPF.Value,
                        IdImovelRural = debito.IdImovelRural,
                        IdLancamentoProvisao = debito.IdLancamento,
                        IdPartidaProvisao = debito.IdPartida,
                        ValorDebito = decimal.Round(debito.Valor / valorTotalDoAPagar * pagamento.ValorPrincipal * fator, 2) 
                    };

                    lancamento.AdicionaPartida(partidaIRPF);
                }
            }

            // Remaining splits of this payment's own ledger entry are copied. Skipped are the
            // debit equal to the entry value, party-tagged splits and the bank credit equal to the
            // movement value. They get the first title payment's supplier (null if none) and the
            // default property.
            foreach (var partida in lancamentoContabil.Partidas)
            {
                if (partida.ValorDebito == lancamentoContabil.Valor) continue;
                if (partida.IdClienteFornecedor != null && partida.IdClienteFornecedor != 0) continue;
                if (partida.ValorCredito.HasValue && partida.ValorCredito.Value == Valor) continue;

                var contaContabil = repositorio.ContasContabeis.ConsultaConta(partida.IdContaContabil);
            
                var partidaIRPF = new LancamentoIRPFBO.Partida
                {
                    IdClienteFornecedor = pagamentosDeTitulos.FirstOrDefault()?.IdFornecedor,
                    IdContaIRPF = contaContabil.IdContaIRPF.Value,
                    IdImovelRural = imovelPadrao,
                    IdLancamentoProvisao = lancamentoContabil.Id,
                    IdPartidaProvisao = partida.Id,
                    ValorDebito = partida.ValorDebito,
                    ValorCredito = partida.ValorCredito
                };
                    
                lancamento.AdicionaPartida(partidaIRPF);
            }
            
            // The bank credit closes the entry. If no credit equals the movement value, the next
            // line throws and the result is null.
            var credito = lancamentoContabil.Creditos.FirstOrDefault(c => c.ValorCredito.HasValue && c.ValorCredito.Value == Valor);
                
            var contaContabilDoCredito = repositorio.ContasContabeis.ConsultaConta(credito.IdContaContabil);
                
            var creditoIRPF = new LancamentoIRPFBO.Partida
            {
                IdContaIRPF = contaContabilDoCredito.IdContaIRPF.Value,
                IdImovelRural = credito.IdImovelRural,
                IdLancamentoProvisao = lancamentoContabil.Id,
                IdPartidaProvisao = credito.Id,
                ValorCredito = credito.ValorCredito
            };
                    
            lancamento.AdicionaPartida(creditoIRPF); 
                
            lancamento.AjustaCreditos(lancamento.Valor);
            lancamento.AjustaDebitos(lancamento.Valor);
            lancamento.RemovePartidasZeradas();
            lancamento.ConsolidaPartidas();

            return lancamento;
        }

        /// <summary>
        /// Handler for a transfer's change notifications. When the transfer gets its Id, for
        /// example on insert, the id is copied here, which also clears the cached transfer. The
        /// sender is cast with as, so it must be a TransferenciaEntreContasBO.
        /// </summary>
        public void TransferenciaEntreContasChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Id") return;
            IdTransferencia = (sender as TransferenciaEntreContasBO).Id;
        }

        /// <summary>
        /// Result of MoveParaOutraContaCorrente. The lists are filled only for the matching origin
        /// and stay null otherwise.
        /// </summary>
        public class ResultadoDeMovimentacaoParaOutraContaCorrente
        {
            public LancamentoContabilBO Lancamento { get; set; }
            public IEnumerable<PagamentoDeTituloBO> Pagamentos { get; set; }
            public IEnumerable<RecebimentoDeTituloBO> Recebimentos { get; set; }
        }
    }
}

/*
 * Checks how ContabilizaIRPF turns a movement's ledger entry into an IRPF entry, one origin at a
 * time. The cases are standalone entries and advances, bill payments with and without financing,
 * receipts with discount and retentions, and card-bill payments made by transfer, plus the cases
 * that give null. Each test seeds the Cenario store with payment, receipt or advance records and
 * reshapes the saved ledger entry. It then compares the lines that Linhas prints, where IRPF
 * accounts are ledger ids plus 1000.
 */
using System;
using System.Globalization;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.Financeiro;
using Domain.IRPF;
using Domain.Vendas;
using Xunit;

namespace Domain.Tests
{
    public class ContabilizaIRPFTests
    {
        /// <summary>
        /// Checks that the entry balances and gives its lines as "D|C IRPF-account value partner/property".
        /// </summary>
        private static string[] Linhas(LancamentoIRPFBO lancamento)
        {
            // Linhas fails the test unless the debits and the credits each total the entry's
            // Valor.
            var debitos = lancamento.Partidas.Sum(p => p.ValorDebito.GetValueOrDefault());
            Assert.Equal(lancamento.Valor, debitos);
            Assert.Equal(lancamento.Valor, lancamento.Partidas.Sum(p => p.ValorCredito.GetValueOrDefault()));
            // Nulls format as empty, and TrimEnd drops the empty tail. With no partner or property
            // a line ends at the value ("C 1011 80"), and a property alone gives "/3". The 0.##
            // format prints 100.00 as 100.
            return lancamento.Partidas.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.##} {3}/{4}",
                p.ValorDebito.GetValueOrDefault() != 0 ? "D" : "C", p.IdContaIRPF, p.ValorDebito ?? p.ValorCredito, p.IdClienteFornecedor, p.IdImovelRural).TrimEnd('/', ' ')).ToArray();
        }

        /// <summary>
        /// Single fails if the movement has no entry or more than one.
        /// </summary>
        private static LancamentoContabilBO LancamentoDe(Cenario cenario, MovimentacaoFinanceiraBO movimentacao) =>
            cenario.Dados.LancamentosContabeis.Single(l => l.Origem == "MovimentacaoFinanceira" && l.IdOrigem == movimentacao.Id);

        [Fact]
        public void AvulsaEAdiantamentoDaoUmaLinhaPorPartidaComOParceiroNoLadoQueNaoEOBanco()
        {
            var cenario = new Cenario();
            var entrada = cenario.NovaMovimentacao("ENTRADA", 100m, 40);
            entrada.IdClienteFornecedor = 7;
            var lancamento = LancamentoDe(cenario, entrada);
            // Splits the 100 credit into 60 on ledger 40 and 40 on ledger 41, keeping the entry
            // balanced across three lines.
            lancamento.Partidas[1].ValorCredito = 60m;
            lancamento.Credite(41, 40m);
            lancamento.Partidas[2].IdImovelRural = 3;
            var adiantamento = cenario.NovaMovimentacao("SAIDA", 80m, 42, "Adiantamento");
            adiantamento.IdClienteFornecedor = 8;

            // Partner 7 lands on every line but the bank's, and property 3 stays only on the line
            // that had it; the advance likewise puts partner 8 on its non-bank debit.
            Assert.Equal(new[] { "D 1011 100", "C 1040 60 7", "C 1041 40 7/3" }, Linhas(entrada.ContabilizaIRPF(lancamento)));
            Assert.Equal(new[] { "D 1042 80 8", "C 1011 80" }, Linhas(adiantamento.ContabilizaIRPF(LancamentoDe(cenario, adiantamento))));
        }

        [Fact]
        public void PagamentoDeTitulosRepartePeloAPagarOuUsaOsDebitosDoFornecedorNoFinanciamento()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("SAIDA", 1000m, 40, "Contas a pagar");
            movimentacao.IdClienteFornecedor = 7;
            var lancamento = LancamentoDe(cenario, movimentacao);
            lancamento.Partidas[0].ValorDebito = 990m;
            lancamento.Partidas[0].IdClienteFornecedor = 7;
            lancamento.Debite(45, 10m);
            var pagamento = new PagamentoDeTituloBO { IdContaAPagar = 50, IdFornecedor = 7, IdMovimentacaoFinanceira = movimentacao.Id, ValorPrincipal = 990m };
            cenario.Dados.PagamentosDeTitulos.Add(pagamento);
            cenario.Dados.DebitosDeContasAPagar.Add(new DebitoDeContaAPagarDTO { IdContaAPagar = 50, IdContaContabil = 43, Valor = 600m, IdImovelRural = 3, NumeroDocumento = "NF-1" });
            cenario.Dados.DebitosDeContasAPagar.Add(new DebitoDeContaAPagarDTO { IdContaAPagar = 50, IdContaContabil = 44, Valor = 400m, NumeroDocumento = new string('2', 60) });

            var irpf = movimentacao.ContabilizaIRPF(lancamento);

            // The 990 principal is shared by the payable's debits of 600 and 400 out of 1000: 990
            // × 0.6 = 594 on ledger 43 with its property 3, and 990 × 0.4 = 396 on 44. The extra
            // 10 on ledger 45 is kept, and it and the bank credit show property 3.
            Assert.Equal(new[] { "D 1043 594 7/3", "D 1044 396 7", "D 1045 10 7/3", "C 1011 1000 /3" }, Linhas(irpf));
            // Document numbers are joined with ", " and cut to 50 characters: the 6 of "NF-1, "
            // plus 44 twos.
            Assert.Equal(("NF-1, " + new string('2', 60)).Substring(0, 50), irpf.NumeroDocumento);

            // With a financing contract, the expected result keeps the ledger's own 990 debit on
            // 40 instead of the payable's split.
            pagamento.IdContratoDeFinanciamento = 1;
            Assert.Equal(new[] { "D 1040 990 7", "D 1045 10 7/3", "C 1011 1000 /3" }, Linhas(movimentacao.ContabilizaIRPF(lancamento)));
        }

        [Fact]
        public void RecebimentoDeTitulosLevaDescontoComercialERetencoesDaFatura()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("ENTRADA", 1980m, 40, "Contas a receber");
            var lancamento = LancamentoDe(cenario, movimentacao);
            lancamento.Partidas[1].IdClienteFornecedor = 7;
            // The receipt covers 2000 of the 10000 receivable, a 0.2 share.
            cenario.Dados.RecebimentosDeTitulos.Add((movimentacao.Id, new RecebimentoDeTituloBO { IdContaAReceber = 60, ValorPrincipal = 2000m, CoeficienteDeRetencao = 1m }));
            cenario.Dados.ContasAReceber.Add(new ContaAReceberBO { Id = 60, IdCliente = 7, IdFatura = 70, ValorPrincipal = 10000m });
            cenario.Dados.CreditosDeContasAReceber.Add(new CreditoDeContaAReceberDTO { IdContaAReceber = 60, IdContaContabil = 43, Valor = 6000m, IdImovelRural = 3, NumeroDocumento = "NF-9" });
            cenario.Dados.CreditosDeContasAReceber.Add(new CreditoDeContaAReceberDTO { IdContaAReceber = 60, IdContaContabil = 41, Valor = 4000m, NumeroDocumento = "NF-9" });
            cenario.Dados.Faturas.Add(new FaturaBO { Id = 70, ValorDescontoComercial = 500m, ValorTotalLiquido = 10000m });
            // Supplies the invoice's discount account, 44; only its debit line is set.
            var lancamentoDaFatura = new LancamentoContabilBO { Origem = "Fatura", IdOrigem = 70, Valor = 10500m };
            lancamentoDaFatura.Debite(44, 500m);
            cenario.Dados.SalvaLancamento(lancamentoDaFatura);
            cenario.Dados.RetencoesDeFaturas.Add(new RetencaoDeFaturaDTO { IdFatura = 70, IdContaContabil = 45, NomeDoDesconto = "FUNRURAL", ValorDaRetencao = 100m });

            var irpf = movimentacao.ContabilizaIRPF(lancamento);

            // At the 0.2 share, discount 500 × 0.2 = 100 and retention 100 × 0.2 × coefficient 1 =
            // 20 are debited beside the 1980 bank debit, totalling 2100. The credits split that
            // 2100 by the receivable's 6000:4000 into 1260 and 840.
            Assert.Equal(new[] { "C 1043 1260 7/3", "C 1041 840 7", "D 1011 1980", "D 1044 100 /3", "D 1045 20 7/3" }, Linhas(irpf));
            Assert.Equal(2100m, irpf.Valor);
            Assert.Equal("NF-9", irpf.NumeroDocumento);
        }

        /// <summary>
        /// Books three purchases on bank account 2, due 10 Dec 2026, totalling 1200: 400 standalone
        /// to partner 7, 300 as an advance whose account 81 belongs to holder 8, and 500 as payment
        /// of a payable to supplier 9, booked on ledger 45. The transfer then pays 600 of that bill
        /// from account 1.
        /// </summary>
        private static (Cenario, TransferenciaEntreContasBO) PagamentoDeFatura()
        {
            var cenario = new Cenario();
            MovimentacaoFinanceiraBO Compra(decimal valor, int idContaContabil, string origem)
            {
                var compra = cenario.NovaMovimentacao("SAIDA", valor, idContaContabil, origem, 2);
                compra.DataVencimento = new DateTime(2026, 12, 10);
                return compra;
            }
            Compra(400m, 43, null).IdClienteFornecedor = 7;
            var adiantamento = new AdiantamentoAFornecedorBO { Id = 80, Valor = 300m, IdContaDeAdiantamento = 81 };
            cenario.Dados.AdiantamentosAFornecedores.Add((Compra(300m, 44, "Adiantamento").Id, adiantamento));
            cenario.Dados.ContasDeAdiantamento.Add(new ContaDeAdiantamentoBO { Id = 81, IdTitular = 8 });
            // Compra saved the advance's entry as a movement entry; here it is retagged to point
            // at advance 80.
            cenario.Dados.LancamentosContabeis.Last().Origem = "Adiantamento";
            cenario.Dados.LancamentosContabeis.Last().IdOrigem = 80;
            cenario.Dados.PagamentosDeTitulos.Add(new PagamentoDeTituloBO { IdContaAPagar = 90, IdFornecedor = 9, IdMovimentacaoFinanceira = Compra(500m, 40, "Contas a pagar").Id, ValorPrincipal = 500m });
            cenario.Dados.DebitosDeContasAPagar.Add(new DebitoDeContaAPagarDTO { IdContaAPagar = 90, IdContaContabil = 45, Valor = 500m, NumeroDocumento = "NF-3" });
            return (cenario, cenario.Transferida(TipoDeTransferenciaEntreContasVO.PagamentoDeCartao, 1, 2, 600m));
        }

        [Fact]
        public void PagamentoDeFaturaDeCartaoEscalaAsComprasDoVencimento()
        {
            var (_, transferencia) = PagamentoDeFatura();

            var irpf = transferencia.MovimentacaoFinanceiraDeOrigem.ContabilizaIRPF(transferencia.LancamentoContabilDeOrigem);

            // Paying 600 of 1200 scales each purchase by 0.5, giving 200, 150 and 250. Each line
            // carries the partner of its purchase: partner 7, advance holder 8 or supplier 9.
            Assert.Equal(new[] { "D 1043 200 7", "D 1044 150 8", "D 1045 250 9", "C 1011 600" }, Linhas(irpf));
            // Only the paying side yields an IRPF entry.
            Assert.Null(transferencia.MovimentacaoFinanceiraDeDestino.ContabilizaIRPF(transferencia.LancamentoContabilDeDestino));
        }

        [Fact]
        public void DevolveNuloParaOrigemDesconhecidaTransferenciaInexistenteECompraSemLancamento()
        {
            var cenario = new Cenario();
            var movimentacao = cenario.NovaMovimentacao("SAIDA", 100m, 40, "Outros");
            // Origin "Outros" gives null.
            Assert.Null(movimentacao.ContabilizaIRPF(LancamentoDe(cenario, movimentacao)));
            movimentacao.Origem = null;
            // With no origin, a transfer id that does not exist also gives null.
            movimentacao.IdTransferencia = 999;
            Assert.Null(movimentacao.ContabilizaIRPF(LancamentoDe(cenario, movimentacao)));

            var (cenarioDaFatura, transferencia) = PagamentoDeFatura();
            // Index 0 is the entry of the first purchase (400); without it the card bill gives
            // null rather than a split of the others.
            cenarioDaFatura.Dados.LancamentosContabeis.RemoveAt(0);
            Assert.Null(transferencia.MovimentacaoFinanceiraDeOrigem.ContabilizaIRPF(transferencia.LancamentoContabilDeOrigem));
        }
    }
}

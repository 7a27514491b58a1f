/*
 * Pins down the validation messages of LancamentoContabilBO and how RecalculaDebitos and
 * RecalculaCreditos scale each side to Valor, including rounding leftovers and a side that sums to
 * zero.
 */
using System;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Xunit;

namespace Domain.Tests
{
    public class LancamentoContabilBOTests
    {
        [Fact]
        public void ValidaRejeitaLancamentoSemPartidasDesbalanceadoOuDiferenteDoValor()
        {
            var lancamento = new LancamentoContabilBO { Valor = 100m };
            // Valida checks in this order: no lines, then debits against credits, then totals
            // against Valor; each step below clears the earlier fault.
            Assert.Contains("não possui partidas", Assert.Throws<Exception>(() => lancamento.Valida()).Message);

            lancamento.Debite(1, 100m);
            lancamento.Credite(2, 90m);
            Assert.Contains("débitos difere", Assert.Throws<Exception>(() => lancamento.Valida()).Message);

            lancamento.Partidas[1].ValorCredito = 100m;
            lancamento.Valor = 120m;
            Assert.Contains("difere do valor", Assert.Throws<Exception>(() => lancamento.Valida()).Message);

            lancamento.Valor = 100m;
            lancamento.Valida();
        }

        [Fact]
        public void RecalculaDistribuiValorProporcionalmenteComSobraNaMaiorPartida()
        {
            var lancamento = new LancamentoContabilBO { Valor = 100m };
            lancamento.Debite(1, 1m);
            lancamento.Debite(2, 1m);
            lancamento.Debite(3, 2m);
            lancamento.Credite(4, 3m);
            lancamento.Credite(5, 3m);
            lancamento.Credite(6, 3m);

            // Debits 1, 1 and 2 (sum 4) scale to 25, 25 and 50. Credits of 3 each become 33.33 and
            // sum to 99.99, so the leftover 0.01 goes to the first of the tied largest lines.
            lancamento.RecalculaDebitos();
            lancamento.RecalculaCreditos();

            Assert.Equal(new[] { 25m, 25m, 50m }, lancamento.Debitos.Select(p => p.ValorDebito.Value));
            Assert.Equal(new[] { 33.34m, 33.33m, 33.33m }, lancamento.Creditos.Select(p => p.ValorCredito.Value));
            lancamento.Valida();

            var somaZero = new LancamentoContabilBO { Valor = 100m };
            somaZero.Debite(1, 5m);
            somaZero.Debite(2, -5m);
            somaZero.RecalculaDebitos();
            // When a side sums to zero (5 and −5), the largest line gets the whole 100 and the
            // other gets 0.
            Assert.Equal(new decimal?[] { 100m, 0m }, somaZero.Partidas.Select(p => p.ValorDebito));
        }
    }
}

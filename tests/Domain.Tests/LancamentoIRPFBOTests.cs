/*
 * Checks the rounding and cleanup steps of LancamentoIRPFBO on hand-built lines, with no
 * repository behind the entry.
 */
using System.Linq;
using Domain.IRPF;
using Xunit;
using Partida = Domain.IRPF.LancamentoIRPFBO.Partida;

namespace Domain.Tests
{
    public class LancamentoIRPFBOTests
    {
        [Fact]
        public void AjustaPoeADiferencaNaMaiorPartidaDeCadaLado()
        {
            var lancamento = new LancamentoIRPFBO(null);
            lancamento.AdicionaPartida(new Partida { ValorDebito = 33.33m });
            lancamento.AdicionaPartida(new Partida { ValorDebito = 66.66m });
            lancamento.AdicionaPartida(new Partida { ValorCredito = 50m });
            lancamento.AdicionaPartida(new Partida { ValorCredito = 50.02m });

            // Debits of 33.33 + 66.66 sum to 99.99, so the largest gains 0.01 and becomes 66.67.
            // Credits sum to 100.02, so the largest, 50.02, loses 0.02. The other side of each
            // line stays null.
            lancamento.AjustaDebitos(100m);
            lancamento.AjustaCreditos(100m);

            Assert.Equal(new decimal?[] { 33.33m, 66.67m, null, null }, lancamento.Partidas.Select(p => p.ValorDebito));
            Assert.Equal(new decimal?[] { null, null, 50m, 50m }, lancamento.Partidas.Select(p => p.ValorCredito));
        }

        [Fact]
        public void RemoveZeradasEConsolidaPorContaParceiroImovelELado()
        {
            var lancamento = new LancamentoIRPFBO(null);
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 1, IdClienteFornecedor = 7, ValorDebito = 10m });
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 1, IdClienteFornecedor = 7, ValorDebito = 5m });
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 1, IdClienteFornecedor = 8, ValorDebito = 3m });
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 1, IdClienteFornecedor = 7, IdImovelRural = 2, ValorDebito = 2m });
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 1, IdClienteFornecedor = 7, ValorCredito = 20m });
            lancamento.AdicionaPartida(new Partida { IdContaIRPF = 2, ValorDebito = 0m, ValorCredito = null });

            // The zero-debit line is removed first. Then lines with the same account, partner,
            // property and side merge, so 10 + 5 = 15. Partner 8, property 2 and the credit stay
            // apart, leaving four lines in first-seen order.
            lancamento.RemovePartidasZeradas();
            lancamento.ConsolidaPartidas();

            Assert.Equal(4, lancamento.Partidas.Count);
            Assert.Equal(new decimal?[] { 15m, 3m, 2m, null }, lancamento.Partidas.Select(p => p.ValorDebito));
            Assert.Equal(20m, lancamento.Partidas[3].ValorCredito);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace Domain.IRPF
{
    /// <summary>
    /// A rural income-tax (IRPF) entry, built from an accounting entry. Its lines are on IRPF
    /// accounts.
    /// </summary>
    public class LancamentoIRPFBO : BasicBO
    {
        public LancamentoIRPFBO(IRepositorio repositorio)
        {
            this.repositorio = repositorio;
        }

        public DateTime DataReferencia { get; set; }

        public string Historico { get; set; }

        public int IdEmpresa { get; set; }

        public int IdOrigem { get; set; }

        public string NumeroDocumento { get; set; }

        public decimal Valor { get; set; }

        public List<Partida> Partidas { get; } = new List<Partida>();

        public IEnumerable<Partida> Creditos => Partidas.Where(p => p.ValorCredito.GetValueOrDefault() != 0);

        public void AdicionaPartida(Partida partida)
        {
            Partidas.Add(partida);
        }

        /// <summary>
        /// When the credit lines do not add up to valor, the difference goes onto the largest one.
        /// </summary>
        public void AjustaCreditos(decimal valor)
        {
            var maior = Creditos.OrderByDescending(p => p.ValorCredito).FirstOrDefault();
            if (maior != null) maior.ValorCredito += valor - Creditos.Sum(p => p.ValorCredito.Value);
        }

        /// <summary>
        /// When the debit lines do not add up to valor, the difference goes onto the largest one.
        /// </summary>
        public void AjustaDebitos(decimal valor)
        {
            var debitos = Partidas.Where(p => p.ValorDebito.GetValueOrDefault() != 0).ToList();
            var maior = debitos.OrderByDescending(p => p.ValorDebito).FirstOrDefault();
            if (maior != null) maior.ValorDebito += valor - debitos.Sum(p => p.ValorDebito.Value);
        }

        /// <summary>
        /// Drops the lines whose debit and credit are both zero or empty.
        /// </summary>
        public void RemovePartidasZeradas()
        {
            Partidas.RemoveAll(p => p.ValorDebito.GetValueOrDefault() == 0 && p.ValorCredito.GetValueOrDefault() == 0);
        }

        /// <summary>
        /// Merges the lines of the same IRPF account, partner, rural property and side into one,
        /// summing their values.
        /// </summary>
        public void ConsolidaPartidas()
        {
            var grupos = Partidas
                .GroupBy(p => new { p.IdContaIRPF, p.IdClienteFornecedor, p.IdImovelRural, IsDebito = p.ValorDebito.GetValueOrDefault() != 0 })
                .ToList();
            Partidas.Clear();
            foreach (var grupo in grupos)
            {
                var partida = grupo.First();
                partida.ValorDebito = grupo.All(p => p.ValorDebito == null) ? null : grupo.Sum(p => p.ValorDebito);
                partida.ValorCredito = grupo.All(p => p.ValorCredito == null) ? null : grupo.Sum(p => p.ValorCredito);
                Partidas.Add(partida);
            }
        }

        public class Partida
        {
            public string Historico { get; set; }

            public int? IdClienteFornecedor { get; set; }

            public int IdContaIRPF { get; set; }

            public int? IdImovelRural { get; set; }

            public int IdLancamentoProvisao { get; set; }

            public int IdPartidaProvisao { get; set; }

            public decimal? ValorDebito { get; set; }

            public decimal? ValorCredito { get; set; }
        }
    }
}

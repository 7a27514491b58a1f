using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO.LancamentoContabilDTO;

namespace Domain.ContabilidadeGerencial
{
    /// <summary>
    /// An accounting entry: a header and its debit and credit lines. Origem and IdOrigem name the
    /// object that produced it, such as "MovimentacaoFinanceira" and the movement's Id.
    /// </summary>
    public class LancamentoContabilBO : BasicBO
    {
        public string Origem { get; set; }

        public int IdOrigem { get; set; }

        public DateTime? DataReferencia { get; set; }

        public string Historico { get; set; }

        public int IdAnoAgricola { get; set; }

        public int IdEmpresa { get; set; }

        public string NumeroDocumento { get; set; }

        public decimal? Valor { get; set; }

        public List<Partida> Partidas { get; } = new List<Partida>();

        public IEnumerable<Partida> Debitos => Partidas.Where(p => p.IsDebito);

        public IEnumerable<Partida> Creditos => Partidas.Where(p => p.IsCredito);

        public void AdicionaPartida(Partida partida)
        {
            partida.lancamento = this;
            Partidas.Add(partida);
        }

        public void Debite(int idContaContabil, decimal valor)
        {
            AdicionaPartida(new Partida { IdContaContabil = idContaContabil, ValorDebito = valor });
        }

        public void Credite(int idContaContabil, decimal valor)
        {
            AdicionaPartida(new Partida { IdContaContabil = idContaContabil, ValorCredito = valor });
        }

        /// <summary>
        /// Copies the header of the DTO and replaces the lines by the DTO's.
        /// </summary>
        public void Atualiza(LancamentoContabilDTO lancamentoContabilDTO)
        {
            DataReferencia = lancamentoContabilDTO.DataReferencia;
            Historico = lancamentoContabilDTO.Historico;
            IdAnoAgricola = lancamentoContabilDTO.IdAnoAgricola;
            IdEmpresa = lancamentoContabilDTO.IdEmpresa;
            NumeroDocumento = lancamentoContabilDTO.NumeroDocumento;
            Origem = lancamentoContabilDTO.Origem;
            Partidas.Clear();
            foreach (var partida in lancamentoContabilDTO.Partidas)
            {
                AdicionaPartida(new Partida
                {
                    Historico = partida.Historico,
                    IdClienteFornecedor = partida.IdClienteFornecedor,
                    IdContaContabil = partida.IdContaContabil,
                    IdImovelRural = partida.IdImovelRural,
                    ValorCredito = partida.ValorCredito,
                    ValorDebito = partida.ValorDebito
                });
            }
        }

        /// <summary>
        /// Spreads Valor over the debit lines in proportion to their values.
        /// </summary>
        public void RecalculaDebitos()
        {
            Distribui(Debitos.ToList(), p => p.ValorDebito.Value, (p, valor) => p.ValorDebito = valor);
        }

        /// <summary>
        /// Spreads Valor over the credit lines in proportion to their values.
        /// </summary>
        public void RecalculaCreditos()
        {
            Distribui(Creditos.ToList(), p => p.ValorCredito.Value, (p, valor) => p.ValorCredito = valor);
        }

        /// <summary>
        /// Each line gets its share rounded to cents; the cents left over go to the largest line.
        /// Lines that sum to zero give the whole value to the first.
        /// </summary>
        private void Distribui(List<Partida> partidas, Func<Partida, decimal> valorDe, Action<Partida, decimal> atribui)
        {
            if (!partidas.Any()) return;
            var total = partidas.Sum(valorDe);
            var maior = total == 0 ? partidas.First() : partidas.OrderByDescending(valorDe).First();
            var novosValores = partidas.Select(p => total == 0 ? 0 : decimal.Round(valorDe(p) / total * Valor.GetValueOrDefault(), 2)).ToList();
            for (var i = 0; i < partidas.Count; i++) atribui(partidas[i], novosValores[i]);
            atribui(maior, valorDe(maior) + Valor.GetValueOrDefault() - novosValores.Sum());
        }

        public void Valida()
        {
            if (!Partidas.Any()) throw new Exception("O lançamento contábil não possui partidas!");
            var totalDosDebitos = Partidas.Sum(p => p.ValorDebito.GetValueOrDefault());
            var totalDosCreditos = Partidas.Sum(p => p.ValorCredito.GetValueOrDefault());
            if (totalDosDebitos != totalDosCreditos) throw new Exception("O total dos débitos difere do total dos créditos!");
            if (totalDosDebitos != Valor.GetValueOrDefault()) throw new Exception("O total das partidas difere do valor do lançamento!");
        }

        /// <summary>
        /// Follows the origin's Id once it is assigned, for example after insert.
        /// </summary>
        public void OrigemChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Id") return;
            IdOrigem = ((BasicBO)sender).Id;
        }

        public class Partida
        {
            internal LancamentoContabilBO lancamento;
            private ContaContabilBO contaContabil;

            public int Id { get; set; }

            public int IdLancamento => lancamento?.Id ?? 0;

            public int IdContaContabil { get; set; }

            public decimal? ValorDebito { get; set; }

            public decimal? ValorCredito { get; set; }

            public int? IdClienteFornecedor { get; set; }

            public int? IdImovelRural { get; set; }

            public int? IdVinculo { get; set; }

            public string TipoDeVinculo { get; set; }

            public string Historico { get; set; }

            public bool IsDebito => ValorDebito.GetValueOrDefault() != 0;

            public bool IsCredito => ValorCredito.GetValueOrDefault() != 0;

            /// <summary>
            /// Loaded through the entry's repository, and again when IdContaContabil changes.
            /// </summary>
            public ContaContabilBO ContaContabil
            {
                get
                {
                    if (contaContabil != null && contaContabil.Id == IdContaContabil) return contaContabil;
                    contaContabil = lancamento.Repositorio.ContasContabeis.ConsultaConta(IdContaContabil);
                    if (contaContabil == null) throw new Exception($@"Conta contábil {IdContaContabil} não encontrada!");
                    contaContabil.Repositorio = contaContabil.Repositorio ?? lancamento.Repositorio;
                    return contaContabil;
                }
            }
        }
    }
}

/*
 * Header of a transfer plus its two movements. Neither movement has an initializer, so both are
 * null until assigned.
 */
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A transfer between bank accounts with its two movements.
    /// </summary>
    public class TransferenciaEntreContasDTO
    {
        public DateTime Data { get; set; }

        public DateTime DataVencimento { get; set; }

        public string Descricao { get; set; }

        /// <summary>
        /// An Id that TipoDeTransferenciaEntreContasVO.Tipo resolves, giving null outside 1 to 10.
        /// </summary>
        public int IdTipoDeTransferencia { get; set; }

        public string NumeroDoDocumento { get; set; }

        public byte[] TimeStamp { get; set; }

        public decimal Valor { get; set; }

        public MovimentacaoFinanceiraDTO MovimentacaoDeOrigem { get; set; }

        public MovimentacaoFinanceiraDTO MovimentacaoDeDestino { get; set; }
    }
}

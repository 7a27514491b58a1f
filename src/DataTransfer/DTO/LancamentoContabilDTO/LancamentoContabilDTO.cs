/*
 * Header of an accounting entry. LancamentoContabilBO.Atualiza copies all of it except Id and
 * rebuilds its lines from Partidas.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO.LancamentoContabilDTO
{
    /// <summary>
    /// An accounting entry as the application edits it.
    /// </summary>
    public class LancamentoContabilDTO
    {
        public int Id { get; set; }

        public DateTime? DataReferencia { get; set; }

        public string Historico { get; set; }

        public int IdAnoAgricola { get; set; }

        public int IdEmpresa { get; set; }

        public string NumeroDocumento { get; set; }

        public string Origem { get; set; }

        /// <summary>
        /// There is no initializer, so this stays null until it is set, and Atualiza's foreach over
        /// it would throw.
        /// </summary>
        public List<Partida> Partidas { get; set; }
    }
}

/*
 * Maps a delivery ticket record to a LINQ to SQL table, holding origin and destination weighings,
 * discounts, freight figures, documents and grain test results. The class also carries properties
 * with no Column attribute, such as display names and discount lists, which callers fill from
 * other data. A few read-only properties build display text or differences from the stored values.
 * Copia copies one instance onto another and then replaces both discount lists with their own
 * clones. Clona uses Copia to build a new copy, and ExtraiNumerosDosDocumentos puts the document
 * numbers and key ids into a DTO for validation.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Collections.Generic;
using DataTransfer.DTO;
using DataTransfer.DTO.LancamentoContabilDTO;
using Infra.TypeExtension;
using Domain.interfaces;
using Domain.service;

namespace Domain.entity
{
  /// <summary>
  /// With no Name given, LINQ to SQL maps this class to a table named after the class.
  /// </summary>
  [Table]
  public class Romaneio : BasicEntity, IMovimentoDeEstoque
  {
    #region Columns

    /// <summary>
    /// The database assigns this key, and LINQ to SQL reads the generated value back after an
    /// insert.
    /// </summary>
    [Column(IsPrimaryKey = true, IsDbGenerated = true)]
    public override int Id { get; set; }

    /// <summary>
    /// LINQ to SQL uses this version column for optimistic concurrency, so an update fails if the
    /// row changed after it was read.
    /// </summary>
    [Column(IsVersion = true)]
    public override byte[] TimeStamp { get; set; }

    [Column]
    public int IdAnoAgricola { get; set; }

    [Column]
    public string Safra { get; set; }

    [Column]
    public int IdItemDeEstoque { get; set; }

    [Column]
    public string Finalidade { get; set; }

    [Column]
    public string TipoDeOrigem { get; set; }

    [Column]
    public int? NumeroRomaneioOrigem { get; set; }

    [Column]
    public int? NumeroRomaneioDestino { get; set; }

    [Column]
    public string NumeroNotaFiscalOrigem { get; set; }

    [Column]
    public string NumeroNotaFiscalDestino { get; set; }

    /// <summary>
    /// The setter below only relabels the Kind as Utc and does not convert the clock value, so a
    /// local 10:00 is kept as 10:00 marked UTC.
    /// </summary>
    private DateTime dataDaSaida;
    [Column]
    public DateTime DataDaSaida { get { return dataDaSaida;  } set { dataDaSaida = DateTime.SpecifyKind(value, DateTimeKind.Utc); } }

    /// <summary>
    /// Same rule as the exit date: the Kind is forced to Utc and the time is not shifted.
    /// </summary>
    private DateTime dataDaEntrada;
    [Column]
    public DateTime DataDaEntrada { get { return dataDaEntrada;  } set { dataDaEntrada = DateTime.SpecifyKind(value, DateTimeKind.Utc); } }

    [Column]
    public int? IdLocalOrigem { get; set; }

    [Column]
    public int? IdLocalDestino { get; set; }

    [Column]
    public string NomeDoLocalDeDestino { get; set; }

    [Column]
    public int? IdFazenda { get; set; }

    [Column]
    public int? IdLavoura { get; set; }

    [Column]
    public decimal PrecoDePauta { get; set; }

    [Column]
    public int? IdCliente { get; set; }

    [Column]
    public string PlacaDoVeiculo1 { get; set; }

    [Column]
    public string PlacaDoVeiculo2 { get; set; }

    [Column]
    public string NomeDoMotorista { get; set; }

    [Column]
    public int? IdTabelaDeClassificacao { get; set; }

    [Column]
    public int PesoBrutoOrigem { get; set; }

    [Column]
    public int PesoBrutoDestino { get; set; }

    [Column]
    public int TaraOrigem { get; set; }

    [Column]
    public int TaraDestino { get; set; }

    [Column]
    public int PesoLiquidoOrigem { get; set; }

    [Column]
    public int PesoLiquidoDestino { get; set; }

    [Column]
    public int PesoDescontadoNaOrigem { get; set; }

    [Column]
    public int PesoDescontadoNoDestino { get; set; }

    [Column]
    public int PesoLiquidoFinalOrigem { get; set; }

    [Column]
    public int PesoLiquidoFinalDestino { get; set; }

    [Column]
    public int IdUsuario { get; set; }

    [Column]
    public DateTime DataEHora { get; set; }

    [Column]
    public string Observacoes { get; set; }

    [Column]
    public int? IdContrato { get; set; }

    [Column]
    public int? IdTransportadora { get; set; }

    [Column]
    public decimal FretePorTonelada { get; set; }

    [Column]
    public string FormaDeCalculoFrete { get; set; }

    [Column]
    public int PesoBaseFrete { get; set; }

    [Column]
    public int PesoBaseDescontoFrete { get; set; }

    [Column]
    public decimal ValorBrutoFrete { get; set; }

    [Column]
    public decimal ValorDescontoFrete { get; set; }

    [Column]
    public decimal ValorLiquidoFrete { get; set; }

    [Column]
    public DateTime? DataFechamentoFrete { get; set; }

    [Column]
    public int? IdContaAPagarFrete { get; set; }

    [Column]
    public decimal PrecoReferenciaDescontoFrete { get; set; }

    [Column]
    public string NumeroDoConhecimento { get; set; }

    [Column]
    public string SerieDoConhecimento { get; set; }

    [Column]
    public int? IdProdutor { get; set; }

    [Column]
    public string InscricaoEstadual { get; set; }

    /// <summary>
    /// The database column is an int, and LINQ to SQL converts it to and from the bool.
    /// </summary>
    [Column(DbType = "int")]
    public bool DispensaFatura { get; set; }

    [Column]
    public string MetodoDePesagem { get; set; }

    [Column]
    public decimal AlturaParaCubagem { get; set; }

    [Column]
    public decimal LarguraParaCubagem { get; set; }

    [Column]
    public decimal ComprimentoParaCubagem { get; set; }

    /// <summary>
    /// Stored as a smallint column and read back as a bool.
    /// </summary>
    [Column(DbType = "smallint")]
    public bool ContabilizarFreteSeHouver { get; set; }

    [Column]
    public int? IdAutorizacaoDePagamentoDoFrete { get; set; }

    [Column]
    public int? IdPesagem { get; set; }

    [Column]
    public int? IdDeterminacaoDeUmidade { get; set; }

    [Column]
    public int? PMSUmido { get; set; }

    [Column]
    public int? PMSSeco { get; set; }

    /// <summary>
    /// This flag and TesteSojaIntactaPositivo below are both bools stored in smallint columns.
    /// </summary>
    [Column(DbType = "smallint")]
    public bool DeclarouSojaIntacta { get; set; }

    [Column]
    public string NumeroTesteSojaIntacta { get; set; }

    [Column(DbType = "smallint")]
    public bool TesteSojaIntactaPositivo { get; set; }

    [Column]
    public string NumeroDoLote { get; set; }

    #endregion

    #region Constants

    public const string FretePesoOrigem = "PESO ORIGEM";
    public const string FretePesoDestino = "PESO DESTINO";

    public const string MetodoPesagem = "PESAGEM";
    public const string MetodoCubagem = "CUBAGEM";
    public const string MetodoEstimativa = "ESTIMATIVA";

    #endregion

    #region Properties

    /// <summary>
    /// For example, Finalidade "VENDA" with origin number 123 gives "VENDA (123)". A null number
    /// leaves empty parentheses.
    /// </summary>
    public override string Caption { get { return $"{Finalidade} ({NumeroRomaneioOrigem})"; }}
    /// <summary>
    /// This property and the ones after it have no Column attribute, so LINQ to SQL neither loads
    /// nor saves them; they stay at their defaults unless code sets them.
    /// </summary>
    public int IdEmpresa { get; set; }
    public string NomeDoAnoAgricola { get; set; }
    public string NomeDaFazenda { get; set; }
    public string CodigoDoTalhao { get; set; }
    public string NomeDoTalhao { get; set; }
    public int IdCultura { get; set; }
    public string NomeDaCultura { get; set; }
    public string NomeDaVariedade { get; set; }
    public decimal AreaDaLavoura { get; set; }
    public string UnidadeDeArea { get; set; }
    public string CaptionDoLocalDeOrigem {
      get {
        var caption = "";
        // The match with "ARMAZÉM" is exact, so case and accents must agree. Any other value, null
        // included, takes the field branch below.
        if (TipoDeOrigem == "ARMAZÉM") caption = NomeDoLocalDeOrigem;
        else {
          // The field branch joins code, crop, optional variety, area and unit. For code "T1",
          // crop "Soja", no variety and unit "ha", this gives "T1 - Soja - " plus the formatted
          // area, then " ha". A null piece is added as empty text.
          caption += CodigoDoTalhao;
          caption += " - " + NomeDaCultura;
          caption += NomeDaVariedade == null ? "" : " - " + NomeDaVariedade;
          caption += " - " + AreaDaLavoura.Formatted();
          caption += " " + UnidadeDeArea;
        }
        return caption;
      }
    }
    public string NomeDoLocalDeOrigem { get; set; }
    public string NomeDoItemDeEstoque { get; set; }
    public string NomeDoCliente { get; set; }
    /// <summary>
    /// An origin final weight of 0 returns 0, not the full destination weight. Otherwise the result
    /// is destination minus origin: origin 30000 and destination 29500 give -500.
    /// </summary>
    public decimal DiferencaPesosLiquidosFinais { get { return PesoLiquidoFinalOrigem == 0 ? 0 : PesoLiquidoFinalDestino - PesoLiquidoFinalOrigem; } }
    /// <summary>
    /// The slash appears only when both parts exist. Number "123" with series "1" gives "123/1",
    /// series alone gives "1", and neither gives an empty string.
    /// </summary>
    public string NumeroESerieDoConhecimento {
      get {
        var numeroESerie = string.Empty;
        if (!string.IsNullOrEmpty(NumeroDoConhecimento)) numeroESerie = NumeroDoConhecimento;
        if (!string.IsNullOrEmpty(numeroESerie) && !string.IsNullOrEmpty(SerieDoConhecimento)) numeroESerie += "/";
        if (!string.IsNullOrEmpty(SerieDoConhecimento)) numeroESerie += SerieDoConhecimento;
        return numeroESerie;
      }
    }
    public string CaptionDoContrato { get; set; }
    public string NomeDaTransportadora { get; set; }
    public string NumeroDoContrato { get; set; }
    public string NomeDoProdutor { get; set; }
    public int? IdFatura { get; set; }
    /// <summary>
    /// These two lists are the only members that Copia reassigns after the general clone.
    /// </summary>
    public BindingList<DescontoEmRomaneio> DescontosNaOrigem { get; set; }
    public BindingList<DescontoEmRomaneio> DescontosNoDestino { get; set; }
    public List<Partida> DebitosDoFrete { get; set; }
    public string DescricaoDaPesagem { get; set; }

    #endregion

    ///<summary>
    ///Copia o romaneio de origem para o de destino
    ///</summary>
    public static void Copia(Romaneio origem, Romaneio destino) {
      // The general copy must run first, because the two list assignments after it overwrite
      // whatever this step put in the destination's discount lists.
      CloneObject<Romaneio>.Clone(origem, ref destino);
      destino.DescontosNaOrigem = CloneObject<DescontoEmRomaneio>.Clone(origem.DescontosNaOrigem);
      destino.DescontosNoDestino = CloneObject<DescontoEmRomaneio>.Clone(origem.DescontosNoDestino);
    }

    /// <summary>
    /// Returns a new instance filled through Copia, so the copy gets the discount lists produced by
    /// the separate Clone calls there.
    /// </summary>
    public Romaneio Clona() {
      Romaneio retorno = new Romaneio();
      Copia(this, retorno);
      return retorno;
    }

    ///<summary>
    ///Retorna os números dos documentos com informações mínimas e que é sempre enviado no <see cref="Romaneio"></see>
    ///<para>Útil na validação dos do documentos do <see cref="Romaneio"></see></para>
    ///</summary>
    public DocumentosDeRomaneioDTO ExtraiNumerosDosDocumentos() => new DocumentosDeRomaneioDTO {
      Id = Id,
      IdCliente = IdCliente,
      IdLocalDestino = IdLocalDestino,
      IdAnoAgricola = IdAnoAgricola,
      InscricaoEstadual = InscricaoEstadual,
      NumeroNotaFiscalDestino = NumeroNotaFiscalDestino,
      NumeroNotaFiscalOrigem = NumeroNotaFiscalOrigem,
      NumeroRomaneioDestino = NumeroRomaneioDestino,
      NumeroRomaneioOrigem = NumeroRomaneioOrigem,
    };
  }
}

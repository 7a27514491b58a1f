/*
 * Covers entity behaviour that data binding relies on. A reflection-driven theory sets every
 * public setter declared on each listed type to a sample value and checks which PropertyChanged
 * names are raised. The extra names a setter must raise come from derivadas, keyed
 * "Type.Property". Further tests fix the display texts of Banco, CentroDeCusto and Romaneio, what
 * each Clona copies, and the handlers that make one object follow another's ids. They also check
 * the UTC relabelling of payment dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Financeiro;
using Infra.Type;
using Xunit;

namespace Domain.Tests
{
    public class EntidadesTests
    {
        /// <summary>The derived names each setter raises besides its own.</summary>
        private static readonly Dictionary<string, string[]> derivadas = new Dictionary<string, string[]>
        {
            ["Banco.Codigo"] = new[] { "CodigoENome" },
            ["Banco.Nome"] = new[] { "CodigoENome" },
            ["CentroDeCusto.Nome"] = new[] { "Caption", "NomeDaUnidadeECentro", "CodigoENome" },
            ["CentroDeCusto.Ativo"] = new[] { "Situacao" },
            ["CentroDeCusto.Capacidade"] = new[] { "TextoCapacidade" },
            ["CentroDeCusto.QuantidadeProduzida"] = new[] { "TextoQuantidadeProduzida" },
            ["CentroDeCusto.Unidade"] = new[] { "NomeDaUnidade", "NomeDaUnidadeECentro" },
            ["CentroDeCusto.NomeDaUnidadeDeMedida"] = new[] { "TextoCapacidade" },
            ["CentroDeCusto.AbreviaturaDaUnidadeDeMedidaDoProduto"] = new[] { "TextoQuantidadeProduzida" },
        };

        /// <summary>
        /// Gives the sample value the theory assigns to a property of the given type.
        /// </summary>
        private static object Exemplo(Type tipo)
        {
            // Nullable types are unwrapped, so a Nullable<int> gets 7 just like an int.
            var tipoBase = Nullable.GetUnderlyingType(tipo) ?? tipo;
            // Every sample differs from its type's default, so the first set in the theory is
            // always a change.
            if (tipoBase == typeof(string)) return "X";
            if (tipoBase == typeof(bool)) return true;
            if (tipoBase == typeof(DateTime)) return new DateTime(2026, 1, 2);
            if (tipoBase == typeof(byte[])) return new byte[1];
            if (tipoBase == typeof(UnidadeDeNegocioDTO)) return new UnidadeDeNegocioDTO { Nome = "NORTE" };
            // Covers the numeric types. Any other type not handled above that cannot be converted
            // from an int makes ChangeType throw, so a new property type needs a case here.
            return Convert.ChangeType(7, tipoBase);
        }

        [Theory]
        [InlineData(typeof(Banco))]
        [InlineData(typeof(CentroDeCusto))]
        [InlineData(typeof(PagamentoDeTitulo))]
        [InlineData(typeof(ParametroDeClassificacaoDeGraos))]
        [InlineData(typeof(TipoDeDocumento))]
        [InlineData(typeof(UsuarioEmGranja))]
        [InlineData(typeof(VersaoDeItemDeOrdemDeCompra))]
        [InlineData(typeof(CfopBO))]
        [InlineData(typeof(UnidadeDaFederacaoBO))]
        public void CadaSetterAvisaUmaVezSoNaMudancaComOsNomesDerivados(Type tipo)
        {
            // Needs a public parameterless constructor; entities deriving from BasicEntity must
            // also start in State.New.
            var objeto = (INotifyPropertyChanged)Activator.CreateInstance(tipo);
            if (objeto is BasicEntity entidade) Assert.Equal(State.New, entidade.State);
            var avisos = new List<string>();
            objeto.PropertyChanged += (sender, e) => avisos.Add(e.PropertyName);
            // DeclaredOnly leaves out inherited properties, and GetSetMethod() without arguments
            // finds only public setters.
            var propriedades = tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetSetMethod() != null);

            foreach (var propriedade in propriedades)
            {
                // The same value object is used for both sets, so a byte array repeats by
                // reference.
                var valor = Exemplo(propriedade.PropertyType);
                avisos.Clear();
                propriedade.SetValue(objeto, valor);
                var esperados = derivadas.TryGetValue(tipo.Name + "." + propriedade.Name, out var nomes) ? nomes : new string[0];
                // A setter missing from derivadas must raise only its own name. Both sides are
                // sorted, so the order names are raised in doesn't matter, but a name raised twice
                // or missing fails.
                Assert.Equal(esperados.Concat(new[] { propriedade.Name }).OrderBy(n => n), avisos.OrderBy(n => n));
                avisos.Clear();
                propriedade.SetValue(objeto, valor);
                // Setting the same value again must raise nothing.
                Assert.Empty(avisos);
            }
        }

        [Fact]
        public void TextosDeExibicao()
        {
            // Invariant culture fixes the number formats asserted below, such as "1,234.5 ha" and
            // "120.5 sc".
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // With no Nome the separator still appears.
            Assert.Equal("001 - ", new Banco { Codigo = "001" }.CodigoENome);

            var centro = new CentroDeCusto { Id = 12, Nome = "SILO 2", Capacidade = 500m, NomeDaUnidadeDeMedida = "t" };
            // With no unit, NomeDaUnidadeECentro is null; an unset produced quantity gives an
            // empty text; Ativo false reads INATIVO; and 500m prints as 500.
            Assert.Equal(new[] { null, "12 - SILO 2", "500 t", "", "INATIVO" },
                new[] { centro.NomeDaUnidadeECentro, centro.CodigoENome, centro.TextoCapacidade, centro.TextoQuantidadeProduzida, centro.Situacao });
            centro.Unidade = new UnidadeDeNegocioDTO { Nome = "" };
            // An empty unit name gives the centre name alone, with no leading separator.
            Assert.Equal("SILO 2", centro.NomeDaUnidadeECentro);
            centro.Unidade = new UnidadeDeNegocioDTO { Nome = "NORTE" };
            centro.QuantidadeProduzida = 120.5m;
            centro.AbreviaturaDaUnidadeDeMedidaDoProduto = "sc";
            centro.Ativo = true;
            Assert.Equal(new[] { "NORTE - SILO 2", "120.5 sc", "ATIVO" }, new[] { centro.NomeDaUnidadeECentro, centro.TextoQuantidadeProduzida, centro.Situacao });

            var romaneio = new Romaneio
            {
                Finalidade = "VENDA", NumeroRomaneioOrigem = 123, CodigoDoTalhao = "T01", NomeDaCultura = "SOJA", NomeDaVariedade = "M8372",
                AreaDaLavoura = 1234.5m, UnidadeDeArea = "ha", SerieDoConhecimento = "1", PesoLiquidoFinalDestino = 29850
            };
            // Without TipoDeOrigem, the origin caption joins plot, crop, variety and area with its
            // unit. With no document number only the series shows, and with no origin weight the
            // difference is 0.
            Assert.Equal(new object[] { "VENDA (123)", "T01 - SOJA - M8372 - 1,234.5 ha", "1", 0m },
                new object[] { romaneio.Caption, romaneio.CaptionDoLocalDeOrigem, romaneio.NumeroESerieDoConhecimento, romaneio.DiferencaPesosLiquidosFinais });
            romaneio.TipoDeOrigem = "ARMAZÉM";
            romaneio.NomeDoLocalDeOrigem = "ARMAZÉM CENTRAL";
            romaneio.NumeroDoConhecimento = "456";
            romaneio.PesoLiquidoFinalOrigem = 30000;
            // Once TipoDeOrigem is set, the caption becomes the location name. The difference is
            // destination minus origin: 29850 − 30000 = −150.
            Assert.Equal(new object[] { "ARMAZÉM CENTRAL", "456/1", -150m },
                new object[] { romaneio.CaptionDoLocalDeOrigem, romaneio.NumeroESerieDoConhecimento, romaneio.DiferencaPesosLiquidosFinais });
        }

        [Fact]
        public void CentroDeCustoClonaOsCamposDeCopiaEMantemAUnidade()
        {
            var unidade = new UnidadeDeNegocioDTO { Nome = "NORTE" };
            var centro = new CentroDeCusto { Id = 3, Nome = "SILO", Ativo = true, IdUnidade = 4, Unidade = unidade, Capacidade = 9m, IsChecked = true, Origem = "X", IdEmpresa = 1 };

            var clone = centro.Clona();

            // Id, Nome, Ativo, IdUnidade and Capacidade are copied; IsChecked, Origem and
            // IdEmpresa come back at their defaults.
            Assert.Equal(new object[] { 3, "SILO", true, 4, 9m, false, null, null },
                new object[] { clone.Id, clone.Nome, clone.Ativo, clone.IdUnidade, clone.Capacidade, clone.IsChecked, clone.Origem, clone.IdEmpresa });
            // The unit object is shared, not copied.
            Assert.Same(unidade, clone.Unidade);
        }

        [Fact]
        public void RomaneioClonaTodasAsPropriedadesEOsDescontosEmListasNovas()
        {
            var romaneio = new Romaneio
            {
                Id = 5, TimeStamp = new byte[] { 1 }, IdCliente = 8, NumeroNotaFiscalOrigem = "NF-1", DataDaSaida = new DateTime(2026, 3, 1, 14, 0, 0),
                DescontosNaOrigem = new BindingList<DescontoEmRomaneio> { new DescontoEmRomaneio { Id = 9 } }
            };

            var clone = romaneio.Clona();

            // DateTime equality compares ticks and ignores Kind, which is why the clone's Kind is
            // checked on its own below.
            foreach (var propriedade in typeof(Romaneio).GetProperties().Where(p => p.GetSetMethod() != null && !p.Name.StartsWith("Descontos")))
                Assert.Equal(propriedade.GetValue(romaneio), propriedade.GetValue(clone));
            // The discount list and its items are new objects that keep their values, and a null
            // list stays null.
            Assert.NotSame(romaneio.DescontosNaOrigem, clone.DescontosNaOrigem);
            Assert.NotSame(romaneio.DescontosNaOrigem[0], clone.DescontosNaOrigem[0]);
            Assert.Equal(9, clone.DescontosNaOrigem.Single().Id);
            Assert.Null(clone.DescontosNoDestino);
            Assert.Equal(DateTimeKind.Utc, clone.DataDaSaida.Kind);

            // The extracted numbers carry the clone's Id, IdCliente and origin invoice number.
            var documentos = clone.ExtraiNumerosDosDocumentos();
            Assert.Equal(new object[] { 5, 8, "NF-1" }, new object[] { documentos.Id, documentos.IdCliente, documentos.NumeroNotaFiscalOrigem });
        }

        [Fact]
        public void SeguemOIdDeOutroObjeto()
        {
            var variavel = new ParametroDeClassificacaoDeGraos();
            var parametro = new ParametroDeClassificacaoDeGraos();
            // BOChanged makes parametro follow what variavel raises; only IdVariavel is checked,
            // after Tolerancia has changed too.
            variavel.PropertyChanged += parametro.BOChanged;
            variavel.IdVariavel = 4;
            variavel.Tolerancia = 2m;
            Assert.Equal(4, parametro.IdVariavel);

            var item = new VersaoDeItemDeOrdemDeCompra();
            var versao = new VersaoDeItemDeOrdemDeCompra();
            // ItemChanged copies the item's IdOrdem to IdOrdem and its Id to IdItemOrdem, leaving
            // the version's own Id at 0.
            item.PropertyChanged += versao.ItemChanged;
            item.IdOrdem = 6;
            item.Id = 9;
            Assert.Equal(new[] { 6, 9, 0 }, new[] { versao.IdOrdem, versao.IdItemOrdem, versao.Id });
        }

        [Fact]
        public void DataPagamentoFicaUtcComOsMesmosTicks()
        {
            var local = new DateTime(2026, 5, 4, 10, 0, 0, DateTimeKind.Local);
            var pagamento = new PagamentoDeTitulo { DataPagamento = local };
            // The Local time is relabelled as UTC with the same ticks, not converted: 10:00 stays
            // 10:00.
            Assert.Equal(DateTimeKind.Utc, pagamento.DataPagamento.Kind);
            Assert.Equal(local.Ticks, pagamento.DataPagamento.Ticks);
        }
    }
}

/*
 * Provides one shared PropertyChangedEventArgs per property name, for the generated entities to
 * pass when they raise PropertyChanged instead of building new args on every change. Each field is
 * static readonly and is created once, when the class is first used. PropertyName has no setter,
 * so one instance can serve every event raised for that name. The quoted string, not the field
 * name, is all a listener receives to tell which property changed.
 */
using System.ComponentModel;

namespace Domain.entity
{
    /// <summary>
    /// Cached change args for the generated entities, one per property name they raise.
    /// </summary>
    public static class EntityProperty
    {
        /// <summary>
        /// Fields are kept in alphabetical order, and each field has the same name as the string it
        /// carries. When an entity property is renamed, the string must be renamed too. A listener
        /// sees only PropertyName, so an old string would name a property that no longer exists.
        /// </summary>
        public static readonly PropertyChangedEventArgs AbreviaturaDaUnidadeDeMedidaDoProduto = new PropertyChangedEventArgs("AbreviaturaDaUnidadeDeMedidaDoProduto");
        public static readonly PropertyChangedEventArgs Ativo = new PropertyChangedEventArgs("Ativo");
        public static readonly PropertyChangedEventArgs Capacidade = new PropertyChangedEventArgs("Capacidade");
        /// <summary>
        /// Caption is one of nine names also cached in EventArgsCache; the others are Desconto, Id,
        /// IdUnidadeDeMedida, IdUsuario, NomeDaUnidadeDeMedida, NomeDoUsuario, TimeStamp and Tipo.
        /// The two fields for each name carry equal strings but are different objects, so a handler
        /// must compare PropertyName, not the args reference.
        /// </summary>
        public static readonly PropertyChangedEventArgs Caption = new PropertyChangedEventArgs("Caption");
        public static readonly PropertyChangedEventArgs Codigo = new PropertyChangedEventArgs("Codigo");
        public static readonly PropertyChangedEventArgs CodigoENome = new PropertyChangedEventArgs("CodigoENome");
        public static readonly PropertyChangedEventArgs Desconto = new PropertyChangedEventArgs("Desconto");
        public static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs("Id");
        public static readonly PropertyChangedEventArgs IdEmpresa = new PropertyChangedEventArgs("IdEmpresa");
        public static readonly PropertyChangedEventArgs IdGranja = new PropertyChangedEventArgs("IdGranja");
        public static readonly PropertyChangedEventArgs IdItemDeEstoque = new PropertyChangedEventArgs("IdItemDeEstoque");
        public static readonly PropertyChangedEventArgs IdOrigem = new PropertyChangedEventArgs("IdOrigem");
        public static readonly PropertyChangedEventArgs IdUnidade = new PropertyChangedEventArgs("IdUnidade");
        public static readonly PropertyChangedEventArgs IdUnidadeDeMedida = new PropertyChangedEventArgs("IdUnidadeDeMedida");
        public static readonly PropertyChangedEventArgs IdUnidadeDeMedidaDoProduto = new PropertyChangedEventArgs("IdUnidadeDeMedidaDoProduto");
        public static readonly PropertyChangedEventArgs IdUsuario = new PropertyChangedEventArgs("IdUsuario");
        public static readonly PropertyChangedEventArgs IdVariavel = new PropertyChangedEventArgs("IdVariavel");
        public static readonly PropertyChangedEventArgs IsChecked = new PropertyChangedEventArgs("IsChecked");
        public static readonly PropertyChangedEventArgs Nome = new PropertyChangedEventArgs("Nome");
        public static readonly PropertyChangedEventArgs NomeDaEmpresa = new PropertyChangedEventArgs("NomeDaEmpresa");
        public static readonly PropertyChangedEventArgs NomeDaGranja = new PropertyChangedEventArgs("NomeDaGranja");
        public static readonly PropertyChangedEventArgs NomeDaUnidade = new PropertyChangedEventArgs("NomeDaUnidade");
        public static readonly PropertyChangedEventArgs NomeDaUnidadeDeMedida = new PropertyChangedEventArgs("NomeDaUnidadeDeMedida");
        public static readonly PropertyChangedEventArgs NomeDaUnidadeECentro = new PropertyChangedEventArgs("NomeDaUnidadeECentro");
        public static readonly PropertyChangedEventArgs NomeDoAnoAgricola = new PropertyChangedEventArgs("NomeDoAnoAgricola");
        public static readonly PropertyChangedEventArgs NomeDoItemDeEstoque = new PropertyChangedEventArgs("NomeDoItemDeEstoque");
        public static readonly PropertyChangedEventArgs NomeDoUsuario = new PropertyChangedEventArgs("NomeDoUsuario");
        public static readonly PropertyChangedEventArgs Origem = new PropertyChangedEventArgs("Origem");
        public static readonly PropertyChangedEventArgs PercentagemParaRateio = new PropertyChangedEventArgs("PercentagemParaRateio");
        public static readonly PropertyChangedEventArgs Periodo = new PropertyChangedEventArgs("Periodo");
        public static readonly PropertyChangedEventArgs QuantidadeProduzida = new PropertyChangedEventArgs("QuantidadeProduzida");
        public static readonly PropertyChangedEventArgs Safra = new PropertyChangedEventArgs("Safra");
        public static readonly PropertyChangedEventArgs Situacao = new PropertyChangedEventArgs("Situacao");
        /// <summary>
        /// TextoCapacidade and Capacidade are separate names. Raising one tells a listener nothing
        /// about the other, so each name has to be raised on its own.
        /// </summary>
        public static readonly PropertyChangedEventArgs TextoCapacidade = new PropertyChangedEventArgs("TextoCapacidade");
        public static readonly PropertyChangedEventArgs TextoQuantidadeProduzida = new PropertyChangedEventArgs("TextoQuantidadeProduzida");
        public static readonly PropertyChangedEventArgs TimeStamp = new PropertyChangedEventArgs("TimeStamp");
        public static readonly PropertyChangedEventArgs Tipo = new PropertyChangedEventArgs("Tipo");
        public static readonly PropertyChangedEventArgs Tolerancia = new PropertyChangedEventArgs("Tolerancia");
        /// <summary>
        /// A new name is added as one more field in this same form. A misspelled string raises an
        /// event for a property no listener watches, and listeners of the real property never hear
        /// the change.
        /// </summary>
        public static readonly PropertyChangedEventArgs Unidade = new PropertyChangedEventArgs("Unidade");
    }
}

/*
 * Entity Framework code-first mapping over existing tables. The context reads the LorviVikEntities
 * connection string and offers one DbSet per table, and each class maps to a table of its own
 * unpluralised name. Keys come from [Key] attributes or else from the naming rule in
 * OnModelCreating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Web;

namespace LorviVik.Models
{
    public class LorviVikEntities : DbContext
    {
        static LorviVikEntities()
        {
            // The tables come from App_Data/schema.sql; the context never creates or migrates them.
            Database.SetInitializer<LorviVikEntities>(null);
        }

        /// <summary>
        /// The name= form makes EF require this connection string in config and throw when it is
        /// missing, instead of treating the text as a database name.
        /// </summary>
        public LorviVikEntities() : base("name=LorviVikEntities") { }

        public DbSet<BilgiSet> BilgiSet { get; set; }
        public DbSet<KategoriSet> KategoriSet { get; set; }
        public DbSet<BilgiKategoriSet> BilgiKategoriSet { get; set; }
        public DbSet<ResimSet> ResimSet { get; set; }
        public DbSet<VideoSet> VideoSet { get; set; }
        public DbSet<SliderSet> SliderSet { get; set; }
        public DbSet<SeoSet> SeoSet { get; set; }
        public DbSet<iletisimbilgileriSet> iletisimbilgileriSet { get; set; }
        public DbSet<iletisimFormuSet> iletisimFormuSet { get; set; }
        public DbSet<HakkimizdaSet> HakkimizdaSet { get; set; }
        public DbSet<HakkimizdaKategoriSet> HakkimizdaKategoriSet { get; set; }
        public DbSet<DilTurSet> DilTurSet { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would look for pluralised tables such as BilgiSets.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // ResimSet.ResimId, SeoSet.SeoId, DilTurSet.DilTurId...: the key is the table's name with Id for Set.
            modelBuilder.Properties().Where(p => p.Name == p.DeclaringType.Name.Replace("Set", "Id")).Configure(p => p.IsKey());
            // Keeps the upload type HttpPostedFileBase out of the model if any mapped class refers
            // to it.
            modelBuilder.Ignore<HttpPostedFileBase>();
        }
    }

    /// <summary>
    /// A content record. The controllers fetch it by IcerikId, show it only when YayinDurum is
    /// true, and list records by BilgiKategoriId.
    /// </summary>
    public class BilgiSet
    {
        [Key]
        public int IcerikId { get; set; }
        public int? KategoriId { get; set; }
        public int? BilgiKategoriId { get; set; }
        public int? GenelKategoriId { get; set; }
        public int? DilTurId { get; set; }
        public long IcerikKod { get; set; }
        public string TabloKodu { get; set; }
        public string IcerikBaslik { get; set; }
        public string IcerikOzet { get; set; }
        public string IcerikDetay { get; set; }
        public string MetaTagi { get; set; }
        public DateTime? EklemeTarih { get; set; }
        public DateTime? IcerikTarih { get; set; }
        public DateTime? IcerikBitisTarih { get; set; }
        public DateTime? EtkinlikTarihi { get; set; }
        public string EtkinlikSaat { get; set; }
        public string EtkinlikMekan { get; set; }
        public bool YayinDurum { get; set; }
        public int? Siralama { get; set; }
    }

    /// <summary>
    /// Keyed on KategoriId by the naming rule rather than by an attribute.
    /// </summary>
    public class KategoriSet
    {
        public int KategoriId { get; set; }
        public string KategoriAd { get; set; }
    }

    public class BilgiKategoriSet
    {
        public int BilgiKategoriId { get; set; }
        public string TabloKodu { get; set; }
    }

    /// <summary>
    /// [Key] is needed here because the naming rule would look for iletisimbilgileriId.
    /// </summary>
    public class iletisimbilgileriSet
    {
        [Key]
        public int id { get; set; }
        public string Adres { get; set; }
        public string Telefon { get; set; }
        public string Eposta { get; set; }
    }

    /// <summary>
    /// One contact-form submission. It is bound from the posted form, then given its date, IP and
    /// DilTurId by iletisimController before saving.
    /// </summary>
    public class iletisimFormuSet
    {
        [Key]
        public int iltId { get; set; }
        public string iltad { get; set; }
        public string iltsoyad { get; set; }
        public string iltmail { get; set; }
        public string ilttel { get; set; }
        public string iltkonu { get; set; }
        public string iltmesaj { get; set; }
        public DateTime? eklemetarihi { get; set; }
        public string IP { get; set; }
        public int? DilTurId { get; set; }
    }

    public class HakkimizdaSet
    {
        public int HakkimizdaId { get; set; }
        public int? HakkimizdaKategoriId { get; set; }
        public int? DilTurId { get; set; }
        public string HakkimizdaBaslik { get; set; }
        public string HakkimizdaIcerik { get; set; }

        /// <summary>
        /// DilTurId matches DilTurSet's key name, so EF takes it as this optional link's foreign
        /// key; virtual allows lazy loading.
        /// </summary>
        public virtual DilTurSet DilTurSet { get; set; }
    }

    public class HakkimizdaKategoriSet
    {
        public int HakkimizdaKategoriId { get; set; }
        public string HakkimizdaKategoriTr { get; set; }
    }

    public class DilTurSet
    {
        public int DilTurId { get; set; }
        public string DilTurAd { get; set; }
    }
}

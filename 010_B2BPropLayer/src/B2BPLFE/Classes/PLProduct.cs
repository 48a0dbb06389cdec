/*
 * Holds one product listing as private backing fields, each exposed through a property whose
 * getter and setter only read and write that field. Descriptive text such as name, keywords,
 * descriptions, brand, port and packaging is kept as strings. Lookups such as category, material,
 * origin, currency, payment terms and unit types are kept as integer ids. Nothing is validated or
 * derived, so every member starts at its type default: null for strings and 0 for ids and prices.
 */
namespace B2BPLFE.Classes
{
    public class PLProduct
    {
        /// <summary>
        /// The owner is identified both by this email string and by the numeric member id further
        /// down, and the class does nothing to keep the two consistent.
        /// </summary>
        private string _emailID;
        private string _productName;
        private string _productKeyword;
        private string _listDesc;
        private string _productPhoto;
        /// <summary>
        /// Each lookup id from here through PlaceofOriginId is a plain int, so 0 is both the
        /// default and a value that can be stored, and no range is checked.
        /// </summary>
        private int _categoryId;
        private int _materialId;
        private int _industrialUseId;
        private int _sealingTypeId;
        private int _surfaceHandlingId;
        private int _placeofOriginId;
        private string _brandName;
        private string _modelNumber;
        private string _productDesc;
        /// <summary>
        /// A free-text quantity whose unit is held separately as an id in MinOrderUnitTypeId, so
        /// the two must be read together to make sense of the minimum order.
        /// </summary>
        private string _minOrder;
        private int _minOrderUnitTypeId;
        private int _fOBPriceCurrencyId;
        /// <summary>
        /// The FOB price is a decimal range with its own currency id and unit id. Start and end are
        /// set independently, and nothing here keeps start at or below end.
        /// </summary>
        private decimal _fOBPriceStart;
        private decimal _fOBPriceEnd;
        private int _fOBPriceUnitTypeId;
        private string _port;
        private int _paymentTermsId;
        /// <summary>
        /// Capacity is split across three members: this text plus a unit id and a time id. None of
        /// them is checked against the others.
        /// </summary>
        private string _productionCapacity;
        private int _productionCapacityUnitTypeId;
        private int _productionCapacityTimeId;
        /// <summary>
        /// Kept as free text rather than as a number or a date, so no unit or format is implied or
        /// enforced.
        /// </summary>
        private string _deliveryTime;
        private string _packagingDetails;
        /// <summary>
        /// Zero until assigned, since int defaults to 0. The class has no separate marker for a
        /// listing that has not been given an id yet.
        /// </summary>
        private int _productId;
        private int _memberId;

        public string EmailID
        {
            get { return _emailID; }
            set { _emailID = value; }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        public string ProductKeyword
        {
            get { return _productKeyword; }
            set { _productKeyword = value; }
        }

        public string ListDesc
        {
            get { return _listDesc; }
            set { _listDesc = value; }
        }

        public string ProductPhoto
        {
            get { return _productPhoto; }
            set { _productPhoto = value; }
        }

        public int CategoryId
        {
            get { return _categoryId; }
            set { _categoryId = value; }
        }

        public int MaterialId
        {
            get { return _materialId; }
            set { _materialId = value; }
        }

        public int IndustrialUseId
        {
            get { return _industrialUseId; }
            set { _industrialUseId = value; }
        }

        public int SealingTypeId
        {
            get { return _sealingTypeId; }
            set { _sealingTypeId = value; }
        }

        public int SurfaceHandlingId
        {
            get { return _surfaceHandlingId; }
            set { _surfaceHandlingId = value; }
        }

        public int PlaceofOriginId
        {
            get { return _placeofOriginId; }
            set { _placeofOriginId = value; }
        }

        public string BrandName
        {
            get { return _brandName; }
            set { _brandName = value; }
        }

        public string ModelNumber
        {
            get { return _modelNumber; }
            set { _modelNumber = value; }
        }

        public string ProductDesc
        {
            get { return _productDesc; }
            set { _productDesc = value; }
        }

        public string MinOrder
        {
            get { return _minOrder; }
            set { _minOrder = value; }
        }

        public int MinOrderUnitTypeId
        {
            get { return _minOrderUnitTypeId; }
            set { _minOrderUnitTypeId = value; }
        }

        public int FOBPriceCurrencyId
        {
            get { return _fOBPriceCurrencyId; }
            set { _fOBPriceCurrencyId = value; }
        }

        public decimal FOBPriceStart
        {
            get { return _fOBPriceStart; }
            set { _fOBPriceStart = value; }
        }

        public decimal FOBPriceEnd
        {
            get { return _fOBPriceEnd; }
            set { _fOBPriceEnd = value; }
        }

        public int FOBPriceUnitTypeId
        {
            get { return _fOBPriceUnitTypeId; }
            set { _fOBPriceUnitTypeId = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public int PaymentTermsId
        {
            get { return _paymentTermsId; }
            set { _paymentTermsId = value; }
        }

        public string ProductionCapacity
        {
            get { return _productionCapacity; }
            set { _productionCapacity = value; }
        }

        public int ProductionCapacityUnitTypeId
        {
            get { return _productionCapacityUnitTypeId; }
            set { _productionCapacityUnitTypeId = value; }
        }

        public int ProductionCapacityTimeId
        {
            get { return _productionCapacityTimeId; }
            set { _productionCapacityTimeId = value; }
        }

        public string DeliveryTime
        {
            get { return _deliveryTime; }
            set { _deliveryTime = value; }
        }

        public string PackagingDetails
        {
            get { return _packagingDetails; }
            set { _packagingDetails = value; }
        }

        public int ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }

        public int MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
    }
}

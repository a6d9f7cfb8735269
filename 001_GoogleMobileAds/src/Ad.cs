// ShopForAndroid の using Ad; が指す名前空間（中身は使われていない）
namespace Ad {
}

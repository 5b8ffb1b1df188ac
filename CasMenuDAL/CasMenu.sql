create table Province (ProvinceId int primary key, ProvinceName nvarchar(50));
create table City (CityId int primary key, CityName nvarchar(50), ProvinceId int references Province(ProvinceId));
